/*
 * Keeps a bonus level, the number of checked items, in a static field loaded from and saved to the
 * PlayerPrefs key BonusCollect_CurrentBonusLevel, and shows it through checkItems and a label.
 * Each CollectAndCheckOff checks one more item and wraps to zero after the last; ReadyNextItem
 * marks the next item ready and reinitialises every coin stack.
 */
using UnityEngine;

public class BonusCreditCheckOffManager : MonoBehaviour 
{
	
	public BonusCreditCheckOffItem[] 	checkItems;
	public static int 					CurrentBonusLevel = 0;
	public Color[] 						checkItemColors;
	private bool debugAlternate = false;
	
	public UILabel bonusCreditsLabel;
	public GeneralCoinStack[] coinStacks;
    public string bonusCreditsTextMega = "MEGA BONUS";
    /// <summary>
    /// Passed to string.Format with the number of unchecked items as {0}; text without a
    /// placeholder is shown unchanged.
    /// </summary>
    public string bonusCreditsTextNormal = "BONUS CREDITS";

	public void Awake()
	{		
		CurrentBonusLevel = PlayerPrefs.GetInt("BonusCollect_CurrentBonusLevel");
	}
	
	public void OnEnable()
	{
		RefreshCheckboxes();
	}
	
	public void Update()
	{
		if (Application.isEditor)
		{
			if (Input.GetKeyDown(KeyCode.B))
			{
				CollectAndCheckOff();
			}
		}
	}
	
	public void ReadyNextItem()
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
			// Past the last item the level wraps to 0 without touching any item.
			CurrentBonusLevel = 0;
		}
		
		foreach (GeneralCoinStack stack in coinStacks)
		{
			stack.Init();	
		}
	}
	
	public void CollectAndCheckOff()
	{
		print("checking off " + CurrentBonusLevel);
		CurrentBonusLevel++;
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
    
    
	public void RefreshCheckboxes()
	{	
		for (int i = 0; i < checkItems.Length; i++)
		{
			checkItems[i].SetColor(checkItemColors[i]);
			
			// Items below the level are checked and the rest unchecked; SetChecked also replays
			// each checked item's particles.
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

	public void UpdateText()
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
