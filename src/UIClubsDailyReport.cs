/*
 * Shows a club report with the club's name, score and rank, plus up to ten member rows. On enable
 * it hides itself if there is no member list. Otherwise it fills the rows when the user is not
 * flagged as a clubs newcomer and a rollover has happened, or when AllowedDevices.CompanyDevice is
 * true. Filling grows the pooled plate list to the needed count, fills it through RefreshDisplay
 * and then hides the loading screen. Plates are kept across enables, and extra ones are
 * deactivated rather than destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIClubsDailyReport : MonoBehaviour {

    public UIGrid Grid;
    public GameObject clubPlate;

    public UILabel clubName;
    public UILabel clubRank;
    public UILabel clubPoints;
    
    public UIAtlas avatarAtlas;

    public GameObject clubsReportPopup;

    public GameObject mainScreen;
    public GameObject spinnyLoadyScreen;

    private void showScreen()
    {
        mainScreen.SetActive(false);
        if(spinnyLoadyScreen!=null)
            NGUITools.SetActive(spinnyLoadyScreen, true);
        clubsReportPopup.SetActive(true);
    }

    List<UIClubPlate> plateList = new List<UIClubPlate>();

	void OnEnable() {
        if (ClubManager.rankedClubUsers == null)
        {
            NGUITools.SetActive(this.gameObject, false);
            return;
        }

        if ((!UIClub.UserIsClubsNoob && ClubManager.hasRolledOver) || AllowedDevices.CompanyDevice())
        {
            // Caps the rows at ten, e.g. 14 members give 10 plates and 6 members give 6.
            int plateCount = ClubManager.rankedClubUsers.Count > 10 ? 10 : ClubManager.rankedClubUsers.Count;
            // Only the shortfall is created. CreatePlates calls RefreshDisplay itself, so the else
            // branch only covers the case where enough plates already exist.
            if (plateList.Count < plateCount)
                CreatePlates(plateCount - plateList.Count);
            else
                RefreshDisplay();

            if (spinnyLoadyScreen != null)
                NGUITools.SetActive(spinnyLoadyScreen, false);

            if (mainScreen!=null)
                mainScreen.SetActive(true);
        }
    }

    public void CreatePlates(int num)
    {
        for (int i = 0; i < num; ++i)
        {
            GameObject clone = NGUITools.AddChild(Grid.gameObject, clubPlate);
            UIClubPlate plate = clone.GetComponent<UIClubPlate>();
            plateList.Add(plate);
        }

        RefreshDisplay();
    }

    public void RefreshDisplay()
    {
        clubName.text = ClubManager.clubName;
        clubPoints.text = ClubManager.clubScore.ToString("#,##0");
        SetClubRank();

        for (int i = 0; i < plateList.Count; ++i)
        {
            // The member list can be shorter than the pool, e.g. 10 plates for 6 members, so
            // plates past its end are hidden.
            if (ClubManager.rankedClubUsers.Count <= i)
            {
                NGUITools.SetActive(plateList[i].gameObject, false);
                continue;
            }

            Dictionary<string, object> sData = ClubManager.rankedClubUsers[i];

            UIClubPlate uiClubPlate = plateList[i];
            NGUITools.SetActive(uiClubPlate.gameObject, true);

            if ((bool)sData["me"] == false)
            {
                string spriteName;
                // An avatar value of -2 becomes "facebook", which UIClubPlate.SetSprite turns into
                // a profile picture when a fbid is present. Any other value indexes
                // avatarAtlas.spriteList directly.
                if ((int)sData["avatar"] == -2)
                    spriteName = "facebook";
                else
                    spriteName = avatarAtlas.spriteList[(int)sData["avatar"]].name;

                uiClubPlate.SetParams(spriteName, i + 1, -1, (int)sData["contribution"], (string)sData["name"], (int)sData["vip"], sData["fbid"].ToString(), null);
            }
            else
            {
                // The player's own row takes its avatar and name from the local profile
                // properties. Contribution, VIP level and fbid still come from the list entry.
                string spriteName;
                if (App.Player.Properties.profile_avatar_id == -2)
                    spriteName = "facebook";
                else
                    spriteName = avatarAtlas.spriteList[App.Player.Properties.profile_avatar_id].name;

                uiClubPlate.SetParams(spriteName, i + 1, -1, (int)sData["contribution"], App.Player.Properties.profile_name, (int)sData["vip"], sData["fbid"].ToString(), null);
            }
        }
        Grid.Reposition(false);
    }

    public void SetClubRank()
    {
        // Appends the suffix from Ordinal.AddOrdinal to the rank number.
        clubRank.text = ClubManager.clubRank.ToString() + Ordinal.AddOrdinal(ClubManager.clubRank);
    }
}
