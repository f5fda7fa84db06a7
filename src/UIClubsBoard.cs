using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIClubsBoard : MonoBehaviour
{
    public UIGrid Grid;
    public GameObject clubPlate;
    public UILabel timeLeft;
    
    public GameObject dailyOverlay;
    public GameObject hourlyOverlay;
    public GameObject weeklyOverlay;

    [SerializeField] private UILabel playerRank;
    [SerializeField] private UISprite playerAvatarSprite;

    private UILabel dailyLabel;
    private UILabel hourlyLabel;
    private UILabel weeklyLabel;

    private DateTime refreshDate;
    public DateTime RefreshDate { get { return refreshDate; } set { refreshDate = value; RefreshTimeLeft(); } }

    public enum E_TIME_UNIT
    {
        HOURLY = 0,
        DAILY,
        WEEKLY
    }

    private List<UIClubPlate> plateList = new List<UIClubPlate>();
    private int displayAmount = 20;

    int currentFrame = 1;
    int frameSkipper = 30; //each 30 frames
    private E_TIME_UNIT currentTimeUnit = E_TIME_UNIT.DAILY;
    public E_TIME_UNIT CurrentTimeUnit { get { return currentTimeUnit; } set { currentTimeUnit = value; } }

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLeaderboardLogicUpdate");
    }

    void OnEnable()
    {
        StartCoroutine(UpdatePlatesWhenReady());
    }

    void OnDisable()
    {
        App.Tracker.track(Events.LEADERBOARDS_CLOSED, "ClosedLeaderboards");
    }

    void Start()
    {
        // This is to get around the limitation of the UILabel Start method.
        if (null == dailyLabel)
            dailyLabel = dailyOverlay.transform.parent.GetComponentInChildren<UILabel>();
        if (null == weeklyLabel)
            weeklyLabel = weeklyOverlay.transform.parent.GetComponentInChildren<UILabel>();
        if (null == hourlyLabel)
            hourlyLabel = hourlyOverlay.transform.parent.GetComponentInChildren<UILabel>();
    }

    void Update()
    {
        currentFrame++;

        if (currentFrame % frameSkipper == 0)
        {
            RefreshTimeLeft();
            currentFrame = 0;
        }
    }

    /// <summary>
    /// Check to see if the grid is ready to have its size calculated.  Doesnt seem to work instantly in editor when you drop a prefab in.
    /// </summary>
    /// <returns></returns>
    private IEnumerator UpdatePlatesWhenReady()
    {
        yield return new WaitForEndOfFrame();

        if (plateList.Count <= 0)
            CreatePlates(ClubManager.rankedClubUsers == null ? 0 : ClubManager.rankedClubUsers.Count);
        else
            RefreshDisplay(currentTimeUnit);
    }

    /// <summary>
    /// Instantiates all of the plates as a child to the Grid that we have set for the Clubs Board.
    /// </summary>
    /// <param name="num">The amount of plates that we wish to build.  Given by the class that is calling CreatePlates.</param>
    public void CreatePlates(int num)
    {
        for (int i = 0; i < num; ++i)
        {
            GameObject clone = NGUITools.AddChild(Grid.gameObject, clubPlate);
            UIClubPlate plate = clone.GetComponent<UIClubPlate>();
            plateList.Add(plate);
        }
        RefreshDisplay(currentTimeUnit);
    }

    private void OnLeaderboardLogicUpdate()
    {
        RefreshDisplay(currentTimeUnit);
    }

    /// <summary>
    /// The primary player of refreshing the scene with the newly acquired leaderboard numbers.
    /// </summary>
    /// <param name="timeUnit">Identifies the right time unit.  The data is simply returned, BUT IS NOT grouped.</param>
    public void RefreshDisplay(E_TIME_UNIT timeUnit)
    {
        CurrentTimeUnit = timeUnit;

        // Refreshes the timestamp.
        if (timeUnit == E_TIME_UNIT.HOURLY)
        {
            // Sets to *:00:00 as this is the only part that we should worry about.
            DateTime newDate = DateTime.UtcNow;
            newDate = newDate.AddHours(1).AddMinutes(newDate.Minute * -1).AddSeconds(newDate.Second * -1);
            RefreshDate = newDate;
        }
        // Refreshes the timestamp.
        else if (timeUnit == E_TIME_UNIT.DAILY)
        {
            // Adds 24 hours to get to the next date
            // Sets to 00:*:* as this is the only part that we should worry about.
            DateTime newDate = DateTime.UtcNow;
            newDate = newDate.AddDays(1).AddHours(newDate.Hour * -1).AddMinutes(newDate.Minute * -1).AddSeconds(newDate.Second * -1);
            RefreshDate = newDate;
        }
        else if (timeUnit == E_TIME_UNIT.WEEKLY)
        {
            //adds the days left in the week to get to the next date
            //sets to 00:00:00 as this is the only part that we should worry about
            DateTime newDate = DateTime.UtcNow;
            newDate = newDate.AddDays(7 - (double.Parse(LeaderboardLogic.currentDay.ToString())));
            newDate = newDate.AddHours(newDate.Hour * -1).AddMinutes(newDate.Minute * -1).AddSeconds(newDate.Second * -1);
            RefreshDate = newDate;
        }

        playerRank.text = String.Format(Localization.Localize("clubs_place", string.Empty), 
            (ClubManager.clubUserRank + UIClub.GetOrdinal(ClubManager.clubUserRank)), ClubManager.clubUserContribution);
        playerAvatarSprite.spriteName = AvatarManager.Instance.PlayerAvatar;

        //last thing in this function!  We repopulate the board last
        while (ClubManager.rankedClubUsers != null && plateList.Count < ClubManager.rankedClubUsers.Count)
            plateList.Add(NGUITools.AddChild(Grid.gameObject, clubPlate).GetComponent<UIClubPlate>());

        for (int i = 0; i < plateList.Count; ++i)
        {
            bool hasUser = i < ClubManager.rankedClubUsers.Count;
            plateList[i].gameObject.SetActive(hasUser);
            if (!hasUser)
                continue;

            Dictionary<string, object> sData = ClubManager.rankedClubUsers[i];

            UIClubPlate uiClubPlate = plateList[i];

            if ((bool)sData["me"] == false)
                uiClubPlate.SetParams((int)sData["avatar"], i + 1, -1, (int)sData["contribution"], (string)sData["name"], (int)sData["vip"], sData["fbid"].ToString(), this);
            else
                uiClubPlate.SetParams(AvatarManager.Instance.GetIndexFromSprite(AvatarManager.Instance.PlayerAvatar), i + 1, -1, (int)sData["contribution"], App.Player.Properties.profile_name, (int)sData["vip"], sData["fbid"].ToString(), this);
        }

        Grid.Reposition(false);
    }

    /// <summary>
    /// Updates the timeLeft UILabel string
    /// </summary>
    public void RefreshTimeLeft()
    {
        TimeSpan ts = RefreshDate - DateTime.UtcNow;

        if (ts.TotalSeconds > 0)
            timeLeft.text =
                ts.Days.ToString() + ":" +
                ts.Hours.ToString("00") + ":" +
                ts.Minutes.ToString("00") + ":" +
                ts.Seconds.ToString("00") + "";
        else
            LeaderboardLogic.Update(true);
    }
    #region Button Callbacks
    /// <summary>
    /// Called when the daily button is pressed.  All of our callbacks use a very rudimentary controlButtonVisibility that hides the image behind the button.
    /// </summary>
    public void PressDaily()
    {
        ControlButtonVisibility(dailyOverlay);
        RefreshDisplay(E_TIME_UNIT.DAILY);
    }

    /// <summary>
    /// Called when the hourly button is pressed.
    /// </summary>
    public void PressHourly()
    {
        ControlButtonVisibility(hourlyOverlay);
        RefreshDisplay(E_TIME_UNIT.HOURLY);
    }

    /// <summary>
    /// Called when the weekly button is pressed.
    /// </summary>
    public void PressWeekly()
    {
        ControlButtonVisibility(weeklyOverlay);
        RefreshDisplay(E_TIME_UNIT.WEEKLY);
    }
    

    /// <summary>
    /// Hides all of the buttons image behind except the selected button.
    /// </summary>
    /// <param name="overlay">The image behind the button that will raise it forward.</param>
    void ControlButtonVisibility(GameObject overlay)
    {
        hourlyOverlay.SetActive(overlay != hourlyOverlay ? true : false);
        dailyOverlay.SetActive(overlay != dailyOverlay ? true : false);
        weeklyOverlay.SetActive(overlay != weeklyOverlay ? true : false);

        hourlyLabel.alpha = overlay != hourlyOverlay ? 0.5f : 1;
        dailyLabel.alpha = overlay != dailyOverlay ? 0.5f : 1;
        weeklyLabel.alpha = overlay != weeklyOverlay ? 0.5f : 1;
    }

    #endregion
}
