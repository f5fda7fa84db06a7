/*
 * Restore-purchases button that hides itself on Start, and again on enable unless the stored
 * restore flag equals 1. Clicking it restores previous purchases.
 */
using UnityEngine;

public class ButtonRestoreTransactions : MonoBehaviour
{
	void Start()
	{
		Hide();
	}

	void OnEnable()
	{
		if (PlayerPrefs.GetInt("player_restored", 1) != 1)        
		{
			Hide();
			return;
		}
	}

	void OnClick()
	{
		App.Purchases.RestorePreviousPurchases();
	}

	void Hide()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
}
