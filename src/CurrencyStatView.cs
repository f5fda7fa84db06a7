/*
 * One currency in the player's stats bar; CurrencyStatViewCluster keeps it as a prefab and reads
 * nothing from it.
 */
using UnityEngine;

public class CurrencyStatView : MonoBehaviour
{
}
