using System.Collections.Generic;
using UnityEngine;

public class UIClubCompetitiveRanking : MonoBehaviour
{
    [SerializeField] private GameObject ClubRankPlatePrefab;
    [SerializeField] private UITable TopThreeGrid, YourRankGrid, TopTenGrid;
    [SerializeField] private GameObject childTween;

    private void Awake()
    {
        ClubManager.GetLeaderboards(LeaderboardSyncCallback);
    }

    private void LeaderboardSyncCallback(bool success)
    {
        if (success)
        {
            SetupPlates();
            NGUITools.SetActive(this.childTween, true);
        }
        else
        {
            D.LogClientError("Failure to sync after LeaderboardSyncCallback.");
            NGUITools.SetActive(this.transform.parent.gameObject, false);
        }
    }

    private void SetupPlates()
    {
        if (Application.loadedLevelName != "ClubsScene")
        {
            D.LogClientError("Error! UIClubCompetitiveRanking: SetupPlates() was called outside of clubs scene!");
            return;
        }
        ClearPlates(TopThreeGrid);
        ClearPlates(YourRankGrid);
        CreatePlates(ClubManager.getLeaderboardTop(3), TopThreeGrid, true);
        CreatePlates(ClubManager.leaderboard, YourRankGrid);
        CreatePlates(ClubManager.getLeaderboardTop(10), TopTenGrid, true);
    }

    /// <summary>
    /// Goes through the input list and instantiates a table row for each input list item.
    /// </summary>
    /// <param name="clubsList">The list of clubs that will used to create each table row.</param>
    /// <param name="grid">The grid that the rows will be a part of.</param>
    public void CreatePlates(List<ClubStat> clubsList, UITable grid, bool defaultSprite = false)
    {
        int numBuild = clubsList.Count;
        for (int i = 0; i < numBuild; ++i)
        {
            GameObject clone = NGUITools.AddChild(grid.gameObject, ClubRankPlatePrefab);
            UIClubRankPlate clubRankPlate = clone.GetComponent<UIClubRankPlate>();
            clubRankPlate.gameObject.name = i.ToString("000") + "_ClubRankPlate";
            string bgSprite = "tile_gradient_01";

            if (!defaultSprite)
            {
                if (i % 2 != 0)
                    bgSprite = "tile_color_01";
                else
                    bgSprite = "tile_color_02";
            }

            clubRankPlate.Init(clubsList[i], bgSprite);

            grid.Reposition();

            // If the club object has returned as being our club then we recenter on it, otherwise the view will
            // show the top of the leaderboards.  We need this as we want to get to see our club's place and pray 
            // that it moves up.
            if (clubsList[i].myClub)
            {
                UICenterOnTarget coT = grid.GetComponent<UICenterOnTarget>();
                if (null != coT)
                    coT.RecenterOnGameObject(clone);
            }
        }        
    }

    /// <summary>
    /// First checks the existence of grid and its transform as we don't want to destroy something that does not exist.
    /// Next we check if there are any children in the table.
    /// If we pass these we go through the children, make sure they arent null, and then destroy all children.
    /// </summary>
    /// <param name="grid">The grid that the plates belong to.</param>
    public void ClearPlates(UITable grid)
    {
        if (null == grid)
            return;
        else if (null == grid.transform)
            return;

        if (grid.children.Count <= 0)
            return;

        for (int i = 0; i < grid.children.Count; ++i)
        {
            if (null == grid.children[i])
                return;
            else
                NGUITools.Destroy(grid.children[i].gameObject);
        }
    }
}
