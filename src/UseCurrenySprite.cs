/*
 * Empty behaviour that only forces a UISprite onto its GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UseCurrenySprite : MonoBehaviour
{
}
