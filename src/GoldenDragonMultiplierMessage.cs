/*
 * Golden Dragon machine: the "xN" message of the feature prize. setupEffect writes the multiplier
 * (feature win divided by the bet) into the label; showVFX (run when the win cycler shows that
 * win) plays the message again by switching its effect root off and on.
 */
using UnityEngine;

public class GoldenDragonMultiplierMessage : MonoBehaviour
{
	public UILabel multiplierLabel;
	public GameObject effectRoot;

	private static GoldenDragonMultiplierMessage instance;

	private static GoldenDragonMultiplierMessage Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<GoldenDragonMultiplierMessage>();
			}
			return instance;
		}
	}

	public static void setupEffect(decimal multiplier)
	{
		if (Instance != null)
		{
			Instance.multiplierLabel.text = "x" + multiplier.ToString("0.##");
		}
	}

	public static void showVFX()
	{
		if (Instance != null)
		{
			NGUITools.SetActive(Instance.effectRoot, false);
			NGUITools.SetActive(Instance.effectRoot, true);
		}
	}
}
