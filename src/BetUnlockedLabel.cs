/*
 * Each time it is enabled, shows the last bet in the economy's bet list and the extra graphics
 * when the max-bet flag is set, otherwise blanks the label and hides them.
 */
using UnityEngine;

public class BetUnlockedLabel : MonoBehaviour 
{
	private UILabel uiLabel;
	public GameObject otherGraphics; 

	void Awake()
	{
		uiLabel = gameObject.GetComponent<UILabel>();
	}

	void Update()
	{
	
	}

	void OnEnable()
	{
		if (Economy.incMaxBet)
		{
			uiLabel.text =  string.Empty + Economy.getBet(Economy.getBetCount() - 1);
			NGUITools.SetActive(otherGraphics, true);
		}
		else
		{
			uiLabel.text = string.Empty;
			NGUITools.SetActive(otherGraphics, false);
		}
	}
}
