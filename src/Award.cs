/*
 * Holds one award from the server: its id, kind and amount.
 */
using UnityEngine;

public struct Award
{
	public string id;               // Server sends id as string..
	public string kind;
	public decimal amount;          // We have ints here (web)but we need this for facebook..
}
