/*
 * Shows a machine's collection progress as up to three stars, then diamonds for higher levels, and
 * clicking the bar opens that machine's collection info. The bar is shown only for machines that
 * are unlocked and not under a VIP early or temporary unlock; in every other case setupUI hides it
 * and resets every sprite.
 */
using UnityEngine;

public class MachineDalneVexCollectionBar : MachineDisplay 
{
	public GameObject starHolderGroup;
	public GameObject diamondHolderGroup;
	public UISprite[] stars;
	public UISprite[] diamonds;
	public GameObject bgBoxButton;

	void Awake()
	{
		UIEventListener.Get(bgBoxButton).onClick += onClickBar;

		setupUI();
	}
	
	/// <summary>
	/// Returns the bar to its hidden default: inactive, stars group shown, diamonds group hidden,
	/// and every sprite disabled.
	/// </summary>
	void setupUI()
	{
		gameObject.SetActive (false);
		starHolderGroup.SetActive(true);
		diamondHolderGroup.SetActive(false);
		foreach(UISprite item in stars)
		{
			item.enabled = false;
		}

		foreach(UISprite item in diamonds)
		{
			item.enabled = false;
		}

	}
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (!machineInfo.LockedState.IsLocked() && 
		    !MachineVIPEarlyUnlock.isVIPEarlyShowing(displayRoot.MachineName) &&
		    !MachineNewTemporaryUnlock.isNewTemporaryUnlocked(displayRoot.MachineName))
		{
			gameObject.SetActive (true);
		
			if (DalneVexCollectionsManager.machineNameToCollectedNumber.ContainsKey (displayRoot.MachineName))
			{
				int levelAt = DalneVexCollectionsManager.getClosestLevelFromAmount(displayRoot.MachineName, DalneVexCollectionsManager.machineNameToCollectedNumber[displayRoot.MachineName]);
				
				// Level indices 0 to 2 map to one to three stars; higher levels switch to
				// diamonds. For example, levelAt 1 enables two stars and levelAt 4 enables two
				// diamonds.
				if(levelAt > 2)
				{
					starHolderGroup.SetActive(false);
					diamondHolderGroup.SetActive(true);

					int setLevel = levelAt - 2;
					for(int i = 0; i < setLevel; i++)
					{
						// Sprites are only switched on here, so ones lit by an earlier, higher
						// level stay lit until setupUI runs again.
						diamonds[i].enabled = true;
					}
				}
				else
				{
					starHolderGroup.SetActive(true);
					diamondHolderGroup.SetActive(false);

					for(int i = 0; i < levelAt + 1; i++)
					{
						stars[i].enabled = true;
					}
				}
			}

		}
		else
		{
			setupUI();
		}
	}

	void onClickBar(GameObject Sender)
	{
		DalneVexCollectionsManager.showCollectionInfo.Invoke(displayRoot.MachineName);
	}

}
