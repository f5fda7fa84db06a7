/*
 * Exposes one inspector-set transform as a midpoint for flying stars.
 */
using UnityEngine;

public class FreeSpinFlyingStarsPanel : MonoBehaviour
{
	public Transform flyingStarMidPoint;
}
