/*
 * Switches a club button between no-club, rewards-available and no-rewards views and shows the
 * player's MVP rank and club rank. Once an OnDataReady notification arrives, it requests a
 * ClubManager sync every five minutes.
 */
using UnityEngine;

public class UIClubButton : MonoBehaviour
{
    [SerializeField]
    GameObject RewardsAvailableStuff;

    [SerializeField]
    UILabel mvpLabel;

    [SerializeField]
    UILabel clubLabel;
    
    [SerializeField]
    GameObject NoRewardsAvailableStuff;
    
    [SerializeField]
    bool keepClubInfoShown;
    
    [SerializeField]
    GameObject NoClubsAvailableStuff;
    bool _dataReady = false;
    System.DateTime _lastSync = System.DateTime.UtcNow;
    
	void Awake () 
	{
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
        // Starts in the failure state until a result arrives.
        callback(false, false);
	}
    
    void Update()
    {
        if(_dataReady)
        {
            // _lastSync starts at construction, so the first request comes about five minutes
            // after the component is created, not after the data becomes ready.
            if((System.DateTime.UtcNow-_lastSync).TotalMinutes>=5.0)
            {
                _lastSync = System.DateTime.UtcNow;
                ClubManager.sync(null, this, false);
            }
        }
    }
    
    void OnDataReady()
    {
        _dataReady = true;
    }

    //how to do this command could change
    public void callback(bool success, bool rewards)
    {
        if (success)
        {
			ShowSuccessfulResults(rewards);
        }
		else 
		{
			// Without a no-clubs object, a failure falls back to the no-rewards view.
			if (null != NoClubsAvailableStuff)
			{
				NGUITools.SetActive(NoClubsAvailableStuff, true);
				NGUITools.SetActive(RewardsAvailableStuff, false);
				NGUITools.SetActive(NoRewardsAvailableStuff, false);
			}
			else
			{
				ShowSuccessfulResults(false);
			}
		}
	}	
	
	private void ShowSuccessfulResults(bool rewards)
	{
        if (null != NoClubsAvailableStuff)
        {
            NGUITools.SetActive(NoClubsAvailableStuff, false);
        }
		NGUITools.SetActive(RewardsAvailableStuff, rewards);
        // With keepClubInfoShown set, the no-rewards object keeps its current state.
        if (!keepClubInfoShown)
        {
            NGUITools.SetActive(NoRewardsAvailableStuff, !rewards);
        }

		// A rank of 0 is shown as an empty value after the label.
		mvpLabel.text = Localization.Localize("mvp_colon_upper", "MVP:") + " " + (ClubManager.clubUserRank == 0 ? "" : ClubManager.clubUserRank.ToString());
		clubLabel.text = Localization.Localize("club_rank", "Club Rank:") + " " + (ClubManager.clubRank == 0 ? "" : ClubManager.clubRank.ToString());
	}
}
