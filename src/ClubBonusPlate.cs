/*
 * Shows one club reward notice and reports its dismissal back to the owning UIClub. The SetInfo
 * overloads fill the labels for a plain bonus, a thank-you from contributors that keeps their ids,
 * or a message naming who contributed. Each button then calls HandleClubBonusCollect with the
 * stored reward type after a short delay, and the thank-you button first commends every stored id.
 * isClicked, which each SetInfo resets, makes the delayed buttons act only once per setup.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubBonusPlate : MonoBehaviour
{
	#region Variables

	public UILabel nameLabel;
	public UILabel amountLabel;
	public UISprite avatarSprite;

	UIClub club;

	// Amount //

	decimal amount;

	// Name //
	string name = string.Empty;

	// ID //
	string id = string.Empty;

	/// <summary>
	/// Only the contributor overload replaces this list; the other overloads leave it as it was.
	/// </summary>
	List<string> ids = new List<string>();

	bool isClicked = false;

	// ClubRewardType//
	ClubRewardType rewardType;

	#endregion

	#region Properties

	#endregion

	#region Methods

	public void SetInfo(string Name, decimal Amount, UIClub Club, ClubRewardType rewardType)
	{
		name = Name;
		amount = Amount;
		club = Club;
		nameLabel.text = name;
		// "#,##0" groups thousands and shows no decimals, e.g. 12345 becomes "+12,345".
		amountLabel.text = "+" + amount.ToString("#,##0");
		this.rewardType = rewardType;
		isClicked = false;
	}

	public void SetInfo(List<string> Ids, List<string> Names, int Amount, string SpriteName, UIClub Club, ClubRewardType rewardType)
	{

		// An empty list keeps the previous name. The [RRGGBB] tags color the names; e.g. five
		// names give the first two names, "and", "3" and "others".
		if ( Names.Count > 0 )
		{
			switch (Names.Count)
			{
			case (1):
				name = "[003399]" + Names[0] + "[FFFFFF]";
				break;
			case (2):
				name = "[003399]" + Names[0] + " [FFFFFF]" + Localization.Localize("thank_and", string.Empty) + " [003399]" + Names[1] + "[FFFFFF]";
				break;
			case (3):
				name = "[003399]" + Names[0] + "[FFFFFF], [003399]" + Names[1] + " [FFFFFF]" + Localization.Localize("thank_and", string.Empty) + " [003399]" + Names[2] + "[FFFFFF]";
				break;
			default:
				name = "[003399]" + Names[0] + "[FFFFFF], [003399] " + Names[1] + " [FFFFFF]" + Localization.Localize("thank_and", string.Empty) + " [003399]" + (Names.Count-2).ToString() + " [FFFFFF]" + Localization.Localize("thank_others", string.Empty);
				break;
			}
		}
		amount = Amount;
		club = Club;

		nameLabel.text = name + " " + Localization.Localize("thank_contribute", string.Empty) + "\n" + "+" + amount.ToString("#,##0") + " " + Localization.Localize("thank_club", string.Empty);
		

		// Initilize before showing it //
		ids.Clear();

		// Copies the ids so that later changes to the caller's list do not affect what is
		// commended.
		for (int i=0; i<Ids.Count; i++)
		{	
			ids.Add(Ids[i]);
		}

		avatarSprite.spriteName = SpriteName;
		this.rewardType = rewardType;
		isClicked = false;
	}

	public void SetInfo(List<string> Names, decimal Amount, string ClubName, UIClub Club, ClubRewardType rewardType)
	{
		if ( Names.Count > 0 )
		{
			switch (Names.Count)
			{
			case (1):
				name = "[003399]" + Names[0] + "[FFFFFF]";
				break;
			case (2):
				name = "[003399]" + Names[0] + " [FFFFFF]" + Localization.Localize("thank_and", string.Empty) + " [003399]" + Names[1] + "[FFFFFF]";
				break;
			case (3):
				name = "[003399]" + Names[0] + "[FFFFFF], [003399]" + Names[1] + " [FFFFFF]" + Localization.Localize("thank_and", string.Empty) + " [003399]" + Names[2] + "[FFFFFF]";
				break;
			default:
				name = "[003399]" + Names[0] + "[FFFFFF], [003399] " + Names[1] + " [FFFFFF]" + Localization.Localize("thank_and", string.Empty) + " [003399]" + (Names.Count-2).ToString() + " [FFFFFF]" + Localization.Localize("thank_others", string.Empty);
				break;
			}
		}
		amount = Amount;
		club = Club;

		nameLabel.text = name + ":\n" + Localization.Localize("thank_for_1", string.Empty) + "\n" + Localization.Localize("thank_for_2", string.Empty) + " " + "+" + amount.ToString("#,##0") + " " + Localization.Localize("thank_to", string.Empty);
		nameLabel.text += "\n" + Localization.Localize("thank_go", string.Empty) + " " + ClubName + "!";

		this.rewardType = rewardType;
		isClicked = false;
	}


	public void CollectBonus()
	{
		if(!isClicked)
		{
			isClicked = true;
			// The flag is set before the 0.8 second delay, so repeated taps in that time do
			// nothing.
			Invoke("DoClubBonusCollect", 0.8f);	
		}
	}

	void DoClubBonusCollect()
	{
		club.HandleClubBonusCollect (rewardType);
	}

	public void ThankYou()
	{
		if(!isClicked)
		{
			isClicked = true;
			Invoke("DoThankYou", 0.8f);
		}
	}

	void DoThankYou()
	{
		for (int i=0; i<ids.Count; i++) 
		{
			// Commends every contributor before the notice is closed.
			ClubManager.commend( ids[i] );
		}
		club.HandleClubBonusCollect (rewardType);
	}

	public void DismissOK()
	{
		if(!isClicked)
		{
			isClicked = true;
			Invoke("DoDismissOK", 0.8f);
		}
	}

	void DoDismissOK()
	{
		club.HandleClubBonusCollect (rewardType);
	}

	/// <summary>
	/// Acts at once and neither checks nor sets isClicked.
	/// </summary>
	public void CloseOnly()
	{
		club.HandleClubBonusCollect (rewardType);
	}

	#endregion
}
