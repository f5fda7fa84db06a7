/*
 * Holds the two labels for one row of the machine leveling tip: the level number and its bonus
 * value.
 */
using UnityEngine;

public class MachineLevelingInfoTipRow : MonoBehaviour
{	
	[SerializeField]
	public UILabel levelNumber;

	[SerializeField]
	public UILabel levelCollectValue;

	public void Start()
	{
	}
}
