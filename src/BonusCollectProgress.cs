/*
 * Tracks a saved bonus level, which is the number of checked items in checkItems, checking one
 * more off per collect and wrapping to zero after the last. The count is a static field loaded
 * from PlayerPrefs in Awake and saved after every collect, and OnEnable redraws all items and the
 * label from it.
 */
using UnityEngine;

public class BonusCollectProgress : MonoSingleton<BonusCollectProgress> 
{
	
	public BonusCollectCheckOffItem[] 	checkItems;
	/// <summary>
	/// Static, so every instance shares one count; 0 means nothing is checked and checkItems.Length
	/// means all are checked.
	/// </summary>
	public static int 					CurrentBonusLevel = 0;
	public Color[] 						checkItemColors;
	
	public UILabel 						bonusCreditsLabel;

	private string						bonusCreditsTextMega = "Mega Bonus Ready!";
    private string                      bonusCreditsTextNormal = "{0} more until Mega-Bonus!";

	void Awake()
	{		
		CurrentBonusLevel = PlayerPrefs.GetInt("BonusCollect_CurrentBonusLevel");
	}
	
	void OnEnable()
	{
		RefreshCheckboxes();
	}
	
	void Update()
	{
		if (Application.isEditor)
		{
			if (Input.GetKeyDown(KeyCode.B))
			{
				CollectAndCheckOff();
			}
		}
	}
	
	void ReadyNextItem()
	{
		print("readying next bonus item " + CurrentBonusLevel);
		if (CurrentBonusLevel < checkItems.Length)
		{
			checkItems[CurrentBonusLevel].SetReady(true);
		}
		else if (CurrentBonusLevel == checkItems.Length)
		{
			checkItems[CurrentBonusLevel - 1].SetReady(true);
			bonusCreditsLabel.text = bonusCreditsTextMega;
		}
		else
		{
			CurrentBonusLevel = 0;
		}

	}
	
	public void CollectAndCheckOff()
	{
		CurrentBonusLevel++;
		// With three items, levels 1 to 3 check items 0 to 2; a fourth collect makes the level 4,
		// resets it to 0 and unchecks everything.
		if (CurrentBonusLevel <= checkItems.Length)
		{
			checkItems[CurrentBonusLevel-1].SetChecked();
			UpdateText();
		}
		else
		{
			CurrentBonusLevel = 0;
			UpdateText();
			RefreshCheckboxes();
		}
		PlayerPrefs.SetInt("BonusCollect_CurrentBonusLevel", CurrentBonusLevel);
	}
    
    
	private void RefreshCheckboxes()
	{	
		for (int i = 0; i < checkItems.Length; i++)
		{
			// checkItemColors needs at least as many entries as checkItems.
			checkItems[i].SetColor(checkItemColors[i]);
			
			if (CurrentBonusLevel > i)
			{
				checkItems[i].SetChecked();
			}
			else
			{
				checkItems[i].SetUnchecked();
			}
		}
		UpdateText();

	}

	private void UpdateText()
	{
		if (bonusCreditsLabel != null)
		{
			if (CurrentBonusLevel == checkItems.Length)
			{
				bonusCreditsLabel.text = bonusCreditsTextMega;
			}
			else
			{
                bonusCreditsLabel.text = string.Format(bonusCreditsTextNormal, checkItems.Length - CurrentBonusLevel);
			}
		}
	}
}
