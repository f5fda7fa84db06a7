/*
 * Drives the clubs screen. On enable it requests a ClubManager sync, shows a spinner and arms an
 * eight-second timeout, and onSyncCallback then shows either the club window or the
 * network-failure view. After a successful sync, ShowClubWindow waits a second and fills the
 * labels, the XP count-up and slider, the MVP avatars and the single bonus plate chosen by
 * SetBonus. HandleClubBonusCollect credits a collected bonus, informs ClubManager and reruns
 * SetBonus. Update polls every 30 frames to refresh the avatars and the countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIClub : MonoBehaviour
{
    public UISprite[] MVPs = new UISprite[3];
    
    [SerializeField]
    private int welcomeBonusAmount = 500;
    /// <summary>
    /// Scaled by the economy multiplier, e.g. 500 with a multiplier of 2 gives 1000, which is shown
    /// as "+1000".
    /// </summary>
    private int WelcomeBonusAmount { get { return welcomeBonusAmount * Economy.clubIncentiveMultiplier; } }
    private int id = 11632;

    public GameObject clubGroup;
    public UILabel clubNameLabel;
    public UILabel idLabel;
    public UILabel rankLabel;
    private int rank;
    /// <summary>
    /// The last score shown, used as the start of the next count-up; it begins at 0, so the first
    /// display counts up from zero.
    /// </summary>
    private decimal oldXp;
    public GameObject profileWindw;

    private int level;
    private int members;
    
    public GameObject clubCommendable;
    public GameObject clubCommendation;
	public ClubBonusPlate clubReward;
	public GameObject nextReward;
	public UILabel nextRewardPoints;
	public UILabel nextRewardTime;
	public UILabel nextRewardCredits;
	
	[SerializeField]
	private GameObject spinnyLoadyScreen;
    [SerializeField]
    private GameObject couldNotReachNetwork;
    [SerializeField]
    private GameObject backButton;
    [SerializeField]
	private GameObject welcomeBonusPlate;
	[SerializeField]
	private UILabel welcomeBonusAmountLabel;
	[SerializeField]
	private GameObject earnClubPointsWelcomeTip;

    public ClubsCountUpLabel xpLabel;
    public UILabel xpStartRangeLabel;
    public UILabel xpEndRangeLabel;
    public TweenSlider xpSlider;
    
    public UILabel levelLabel;

    public UILabel membersLabel;
    
	public UIInput editButton;
	/// <summary>
	/// meKey and avatarKey are read from each ranked-user dictionary in SetMVPs; meKey marks the
	/// player's own entry.
	/// </summary>
	public const string meKey = "me";
	public const string avatarKey = "avatar";
	public const string contributionKey = "contribution";
	public const string nameKey = "name";
	public const string vipKey = "vip";
	/// <summary>
	/// PlayerPrefs key for the name submitted through OnSubmit, shown until the synced club name
	/// arrives.
	/// </summary>
	private const string clubNameKey = "MyClubName";
	
	[SerializeField]
	private UILabel clubRankNumber;
	private List<ClubBonusPlate> plateList = new List<ClubBonusPlate>();
	private string[] bonusNames = new string[] { "Rank Bonus!", "MVP Bonus!", "Tuesday Bonus!", "Yesterday's Bonus!", "GG Bonus!" };
	private string[] mvpNames = new string[] { "Beast-m", "Blue20s", "Anubis-m" };
	static string firstTimeInClubsKey = "first_time_in_clubs";
	
	/// <summary>
	/// Stays true until welcomeBonusCollect stores 1; a missing key reads as 0, so new players
	/// count as noobs.
	/// </summary>
	public static bool UserIsClubsNoob
	{
		get
		{
			return PlayerPrefs.GetInt(firstTimeInClubsKey, 0) < 1;
		}
	}
    
    /// <summary>
    /// The player qualifies at exactly the unlock level, e.g. level 14 against the default, or
    /// whatever the CLUBS feature entry sets.
    /// </summary>
    public static bool UserMeetsClubRequirements
    {
        get
        {
            // hardcode incase the feature locker is missing
            int unlockLevel = 14;
            if (null != FeatureLocker.Instance)
            {
                FeatureLocker.LockedFeature feature = FeatureLocker.Instance.GetFeatureFromName("CLUBS");
                if (feature != null)
                {
                    unlockLevel = feature.unlockLevel;
                }
            }
            
            return App.Player.level >= unlockLevel;
        }
    }

    void Awake()
    {
        if (CameraManager.Instance)
        {
            windowCamera = CameraManager.Instance.GetCameraInTransform(this.transform.root);
        }
    }
    
    void OnEnable()
    {
        // sync club data from serrver
        ClubManager.sync(onSyncCallback, null, true);
        // The spinner stays up until onSyncCallback hides it; the back button appears after one
        // second and the timeout fires after eight, unless onSyncCallback stops them first.
        NGUITools.SetActive(spinnyLoadyScreen, true);

        StartCoroutine(ShowBackButton());
		StartCoroutine(TimeOutAfterSeconds(8f));
    }
	
	/// <summary>
	/// Covers a sync that never answers by reporting failure through the same callback, which
	/// brings up the failure view.
	/// </summary>
	IEnumerator TimeOutAfterSeconds(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		
		Debug.LogWarning("Clubs didn't sync after waiting " + seconds + " seconds.");
		onSyncCallback(false);
	}
	
    void GetGameAvatars()
    {
        // The atlas is loaded from Resources once and cached; if the load fails, the error is
        // logged and avatarAtlas stays null.
        if (avatarAtlas == null)
        {
            GameObject avatarAtlasObj = Resources.Load("AvatarAtlas_Reference", typeof(GameObject)) as GameObject;
            if (avatarAtlasObj != null)
            {
                avatarAtlas = avatarAtlasObj.GetComponent<UIAtlas>();
            }
            if (!avatarAtlas)
            {
                Debug.LogError("Didn't load AvatarAtlas_Reference");
                return;
            }
        }

        // The theme's atlas becomes the reference atlas's replacement on every call, so sprites
        // bound to the reference atlas show the current theme.
        if (GameColorTheme.currentGameColorTheme.avatarsAtlas)
        {
            avatarAtlas.replacement = GameColorTheme.currentGameColorTheme.avatarsAtlas;
        }
        else
        {
            Debug.LogError("Avatars atlas is null in GameColorTheme, connect a valid avatars atlas to fix it!", GameColorTheme.currentGameColorTheme);
        }
    }

	public UISprite[] getMVPs()
	{
		return this.MVPs;
	}
	
	int currentFrame = 0;
	int frameSkipper = 30;
	UIAtlas avatarAtlas;
	int lastProfileAvatarId = 0;
	Camera windowCamera;
	
	public void onSyncCallback(bool success)
    {
        // The scene name is compared case-insensitively against "clubs".
        if (Application.loadedLevelName.ToLower().IndexOf("clubs") < 0)
        {
            // this is outdated. The user might have left the area.
            return;
        }
        
        // Cancels the pending timeout and the back-button coroutine, so whichever arrives first,
        // the sync answer or the timeout, decides the view; a later call can still switch it.
        StopAllCoroutines();

        if (spinnyLoadyScreen != null)
        {
            NGUITools.SetActive(spinnyLoadyScreen, false);
        }

        if (success)
        {
			SetMVPs();
            StartCoroutine(ShowClubWindow());
			
			welcomeBonusAmountLabel.text = "+" + WelcomeBonusAmount;
			NGUITools.SetActive(welcomeBonusPlate, UserIsClubsNoob);
			NGUITools.SetActive(earnClubPointsWelcomeTip, false);
			
			// Placeholder only: UpdateInfo overwrites it with ClubManager.clubName when
			// ShowClubWindow's one-second wait ends.
			clubNameLabel.text = PlayerPrefs.GetString(clubNameKey, "Club Not Found!");
			
            // The "changeProfile" key opens the profile window once; deleting it keeps later syncs
            // from reopening it.
            if (PlayerPrefs.HasKey("changeProfile") == true)
            {
                NGUITools.SetActive(profileWindw, true);
                PlayerPrefs.DeleteKey("changeProfile");
            }
        }
        else
        {
            Debug.LogWarning("SYNC FAILURE");
            ShowFailure();
        }
    }
	
	/// <summary>
	/// Prevents a double credit while this component lives; the PlayerPrefs flag carries the
	/// collected state across sessions.
	/// </summary>
	bool welcomeBonusCollected = false;

	public void welcomeBonusCollect()
	{
		if (!welcomeBonusCollected)
		{
			App.Player.AddCredits(WelcomeBonusAmount);
			PlayerPrefs.SetInt(firstTimeInClubsKey, 1);
			// HideWelcome runs one second later and swaps the plate for the earn-points tip.
			Invoke("HideWelcome", 1.0f);
			welcomeBonusCollected = true;
			PlayerPrefs.Save();
		}
	}

	void HideWelcome()
	{
		NGUITools.SetActive(welcomeBonusPlate, false);
		NGUITools.SetActive(earnClubPointsWelcomeTip, true);
	}
	
	public void helpClosed()
	{
		if (!UserIsClubsNoob)
		{
			NGUITools.SetActive(earnClubPointsWelcomeTip, false);
		}
	}
	
    void OnDisable()
    {
        // Resetting these views means the next OnEnable starts from the loading state instead of
        // the previous result.
        NGUITools.SetActive(couldNotReachNetwork, false);
        NGUITools.SetActive(clubGroup, false);
        NGUITools.SetActive(backButton, false);
        
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }
    
    public IEnumerator ShowClubWindow()
    {
        yield return new WaitForSeconds(1.0f);
        ShowSuccess();
        UpdateInfo();
    }
    
    private void ShowSuccess()
    {
        NGUITools.SetActive(clubGroup, true);
        NGUITools.SetActive(backButton, true);
        NGUITools.SetActive(couldNotReachNetwork, false);
    }
    
    private IEnumerator WaitAndShowFailure()
    {
        yield return new WaitForSeconds(1f);
        ShowFailure();
    }

    private void ShowFailure()
    {
        NGUITools.SetActive(backButton, true);
        NGUITools.SetActive(couldNotReachNetwork, true);
        NGUITools.SetActive(clubGroup, false);
    }
    
    private IEnumerator ShowBackButton()
    {
        yield return new WaitForSeconds(1f);
        NGUITools.SetActive(backButton, true);
    }
    
    /// <summary>
    /// Returns only the English suffix: 11, 12 and 13 (also 111, 212) get "th"; otherwise the last
    /// digit decides, e.g. 21 gives "st", 102 "nd", 43 "rd", 40 "th". Negative numbers get "th"
    /// because C# remainders keep the sign.
    /// </summary>
    public static string GetOrdinal(int num)
	{
	   string ordinal = string.Empty;
	   int modulo = num%100;
	
	   switch (modulo)
		{
		   case 11:
		   case 12:
		   case 13:
				return "th";
		   default:
				modulo = num%10;
				switch (modulo)
				{
						case 1:
							ordinal = "st";
							break;
						case 2:
							ordinal = "nd";
							break;
						case 3:
							ordinal = "rd";
							break;
						default:
							ordinal = "th";
							break;
				}
		 break;
		}
	 return ordinal;
	}
    
    private void UpdateInfo()
    {
		// For example, a clubUserRank of 2 becomes "2nd" before it is placed into the localized
		// clubs_place template along with the contribution.
		string rank = ClubManager.clubUserRank.ToString() + GetOrdinal(ClubManager.clubUserRank);
		rankLabel.text = string.Format(Localization.Localize("clubs_place"), rank, ClubManager.clubUserContribution);
		clubNameLabel.text = ClubManager.clubName;
		
		xpLabel.startValue = oldXp;
		xpLabel.targetValue = ClubManager.clubScore;
		
		xpLabel.StartCoroutine(xpLabel.SetText(ClubManager.clubScore));
		oldXp = ClubManager.clubScore;
		
		// Gives the fraction of the way through the current threshold band, e.g. a score of 1500
		// between 1000 and 2000 gives 0.5; the slider tweens from 0 to it over one second.
		float newValue = (float) (ClubManager.clubScore - ClubManager.lastThreshold) / (ClubManager.nextThreshold - ClubManager.lastThreshold);
		xpSlider.DoTweenSlider(0f, newValue, 1f);
		
		// Thresholds of 10000 or more are shown in thousands with a K, e.g. 20000 becomes "20K";
		// smaller ones are shown in full, e.g. 9500.
		if (ClubManager.lastThreshold >= 10000)
		{
			xpStartRangeLabel.text = (ClubManager.lastThreshold / 1000) + "K";
		}
		else
		{
			xpStartRangeLabel.text = ClubManager.lastThreshold + "";
		}

		if (ClubManager.nextThreshold >= 10000)
		{
			xpEndRangeLabel.text = (ClubManager.nextThreshold / 1000) + "K";
		}
		else
		{
			xpEndRangeLabel.text = ClubManager.nextThreshold + "";
		}
		
		membersLabel.text = string.Format(Localization.Localize("club_members"), ClubManager.clubUserCount);

		// Uses the same 10000 cut-off as the range labels, so the next-reward text matches the end
		// label.
		if (ClubManager.nextThreshold >= 10000)
		{
			nextRewardPoints.text = string.Format(Localization.Localize("next_club_reward"), (ClubManager.nextThreshold / 1000) + "K");
		}
		else
		{
			nextRewardPoints.text = string.Format(Localization.Localize("next_club_reward"), ClubManager.nextThreshold);
		}
		
		nextRewardCredits.text = string.Format("+{0}", ClubManager.nextReward);
        
		SetMVPs();
		SetBonus();
		
		clubRankNumber.text = ClubManager.clubRank.ToString();
    }
	
	
	/// <summary>
	/// Fills each slot from the matching entry of ClubManager.rankedClubUsers; slots beyond the
	/// available entries, or with a null entry, are hidden.
	/// </summary>
	public void SetMVPs()
	{
		GetGameAvatars();
		
        for (int ii = 0; ii < MVPs.Length; ii++)
        {
			int avatarId = 0;
			
			if (ClubManager.rankedClubUsers == null || ClubManager.rankedClubUsers.Count <= ii)
			{
				NGUITools.SetActive(MVPs[ii].gameObject, false);
				continue;
			}
			
			// we have to update each one, so we dont get left behind hanging
			// off of the other avatar like me/others
			Dictionary<string, System.Object> userDict = ClubManager.rankedClubUsers[ii];
			
            if (userDict != null)
            {
				// For the player's own entry, the avatar id set on this device is used instead of
				// the synced value.
				if ((bool)userDict[meKey])
				{
					avatarId = App.Player.Properties.profile_avatar_id;
				}
				else
				{
					avatarId = (int)userDict[avatarKey];
				}
				
				// When the sprite name is "facebook", the slot's picture is replaced using the
				// entry's fbid instead of an atlas sprite.
				string test = AvatarManager.Instance.GetSpriteFromIndex(avatarId);
				
				if (test == "facebook")
				{
					string fb = (string)userDict["fbid"].ToString();
					FacebookPlugin.ReplaceAvatarWithProfilePic(MVPs[ii], fb);
				}
				else
				{
					MVPs[ii].atlas = avatarAtlas;
					
					MVPs[ii].spriteName = test;
					
					// Undoes any profile picture that an earlier fill put on this slot.
					FacebookPlugin.RevertProfilePicToAvatar(MVPs[ii]);
					
				}
                NGUITools.SetActive(MVPs[ii].gameObject, true);
            }
			else
			{
				NGUITools.SetActive(MVPs[ii].gameObject, false);
			}
        }
	}
	
	/// <summary>
	/// Shows exactly one plate, chosen by priority: commendables, commendations, yesterday's
	/// milestone bonus, club rank bonus, milestone bonus, MVP bonus, and otherwise the next-reward
	/// countdown.
	/// </summary>
	public void SetBonus()
	{
		if (ClubManager.commendables.Count > 0)
		{
			ActivateClubCommendable();
			
			List<string> names = new List<string>();
			List<string> ids = new List<string>();
			int contribution = 0;
			
			// Sums every contribution and keeps every id but each player name only once, e.g. two
			// entries from one player worth 20 and 30 give one name, two ids and 50. The plate's
			// avatar comes from the first entry.
			for (int ii = 0; ii < ClubManager.commendables.Count; ii++)
			{
				contribution += ClubManager.commendables[ii].contribution;
				if (!names.Contains(ClubManager.commendables[ii].playerName))
				{
					names.Add(ClubManager.commendables[ii].playerName);
				}
				ids.Add(ClubManager.commendables[ii].id);
			}
			
			clubCommendable.GetComponent<ClubBonusPlate>().SetInfo(ids, 
			                                                      names, 
			                                                      contribution, 
			                                                      AvatarManager.Instance.GetSpriteFromIndex(ClubManager.commendables[0].avatarID), 
			                                                      this,
			                                                      ClubRewardType.COMMENDABLE);
		}
		else if (ClubManager.commendations.Count > 0)
		{
			ActivateClubCommendation();
			
			List<int> groups = new List<int>();
			List<string> names = new List<string>();
			int contribution = 0;
			
			for (int ii = 0; ii < ClubManager.commendations.Count; ii++)
			{
				// Only the first entry of each group adds its contribution, e.g. (group 4, 50),
				// (group 4, 60) and (group 7, 30) give 80.
				if (!groups.Contains(ClubManager.commendations[ii].groupNum))
				{
					contribution += ClubManager.commendations[ii].contribution;
					groups.Add(ClubManager.commendations[ii].groupNum);
				}
				
				if (!names.Contains(ClubManager.commendations[ii].playerName))
				{
					names.Add(ClubManager.commendations[ii].playerName);
				}
			}
			
			clubCommendation.GetComponent<ClubBonusPlate>().SetInfo(names,
			                                                       contribution,
			                                                       ClubManager.clubName,
			                                                       this,
			                                                       ClubRewardType.COMMENDATION);
		}
		else if (ClubManager.availableYesterdayClubMilestoneBonus > 0)
		{
			ActivateClubReward();
			clubReward.SetInfo(Localization.Localize("clubs_yesterdays_bonus"), ClubManager.availableYesterdayClubMilestoneBonus, this, ClubRewardType.YESTERDAY);
		}
		else if (ClubManager.availableClubRankBonus > 0)
		{
			ActivateClubReward();
			clubReward.SetInfo(Localization.Localize("club_top_ten"), ClubManager.availableClubRankBonus, this, ClubRewardType.TOP_CLUB_RANK);
		}
		else if (ClubManager.availableClubMilestoneBonus > 0)
		{
			ActivateClubReward();
			clubReward.SetInfo(Localization.Localize("clubs_milestone_bonus"), ClubManager.availableClubMilestoneBonus, this, ClubRewardType.MILESTONE);
		}
		else if (ClubManager.availableClubMvpBonus > 0)
		{
			ActivateClubReward();
			clubReward.SetInfo(Localization.Localize("clubs_MVP_bonus"), ClubManager.availableClubMvpBonus, this, ClubRewardType.MVP);
		}
		else
		{
			ActivateNextReward();
		}
	}
	
	/// <summary>
	/// Each amount is read from ClubManager before its collected call, and the commend types only
	/// clear their list without adding credits. SetBonus then reruns so the next plate in priority
	/// order appears.
	/// </summary>
	public void HandleClubBonusCollect(ClubRewardType rewardType)
	{
		switch (rewardType)
		{
			case ClubRewardType.YESTERDAY :
				App.Player.AddCredits(ClubManager.availableYesterdayClubMilestoneBonus);
				ClubManager.collectedYesterdayClubMilestoneBonus();
				break;
			case ClubRewardType.TOP_CLUB_RANK :
				App.Player.AddCredits(ClubManager.availableClubRankBonus);
				ClubManager.collectedClubRankBonus();
				break;
			case ClubRewardType.MILESTONE :
				App.Player.AddCredits(ClubManager.availableClubMilestoneBonus);
				ClubManager.collectedClubMilestoneBonus();
				break;
			case ClubRewardType.MVP :
				App.Player.AddCredits(ClubManager.availableClubMvpBonus);
				ClubManager.collectedClubMvpBonus();
				break;
			case ClubRewardType.COMMENDABLE :
				ClubManager.commendables.Clear();
				break;
			case ClubRewardType.COMMENDATION :
				ClubManager.commendations.Clear();
				break;
		}
		
		SetBonus();
	}
	
	/// <summary>
	/// Each Activate method shows one plate and hides the other three; isWaiting is true only while
	/// the next-reward plate is up, and it gates UpdateDisplay.
	/// </summary>
	private void ActivateClubReward()
	{
		NGUITools.SetActive(clubReward.gameObject, true);
		NGUITools.SetActive(clubCommendable, false);
		NGUITools.SetActive(clubCommendation, false);
		NGUITools.SetActive(nextReward, false);
		isWaiting = false;
	}
	
	private void ActivateClubCommendable()
	{
		NGUITools.SetActive(clubReward.gameObject, false);
		NGUITools.SetActive(clubCommendable, true);
		NGUITools.SetActive(clubCommendation, false);
		NGUITools.SetActive(nextReward, false);
		isWaiting = false;
	}
	
	private void ActivateClubCommendation()
	{
		NGUITools.SetActive(clubReward.gameObject, false);
		NGUITools.SetActive(clubCommendable, false);
		NGUITools.SetActive(clubCommendation, true);
		NGUITools.SetActive(nextReward, false);
		isWaiting = false;
	}
	
	private void ActivateNextReward()
	{
		NGUITools.SetActive(clubReward.gameObject, false);
		NGUITools.SetActive(clubCommendable, false);
		NGUITools.SetActive(clubCommendation, false);
		NGUITools.SetActive(nextReward, true);
		isWaiting = true;
	}
	
	private bool isWaiting = false;
	
    void Update()
    {
		// Editor-only debug key: pressing 0 asks ClubManager for fake commendables.
		if (Application.isEditor && Input.GetKeyUp(KeyCode.Alpha0))
		{
			Debug.LogError("00000000000000000000");
			ClubManager.FalsifyCommendables();
		}
		
		currentFrame++;
        // Runs every frameSkipper (30) frames; currentFrame is reset to 0 afterwards.
        if (currentFrame % frameSkipper == 0)
        {
            // Slots are refilled only when the avatar id has changed since the last check; the
            // first check compares against the initial 0.
            if (lastProfileAvatarId != App.Player.Properties.profile_avatar_id)
            {
                SetMVPs();
            }
            lastProfileAvatarId = App.Player.Properties.profile_avatar_id;
			
			UpdateDisplay();
			
            currentFrame = 0;
        }
    }
	
	private void UpdateDisplay()
	{
		if (!isWaiting)
		{
			return;
		}
		
		// Hours are unpadded while minutes and seconds get two digits, e.g. 3:05:09 left gives
		// "3", "05" and "09" for the time_left template.
		nextRewardTime.text = string.Format(Localization.Localize("time_left"), 
		                    ClubManager.clubDayCountdown.Hours.ToString(),
		                    ClubManager.clubDayCountdown.Minutes.ToString("00"),
		                    ClubManager.clubDayCountdown.Seconds.ToString("00"));
	}
	
	void syncCommend()
	{
		if (ClubManager.commendedIdsToSync != null && ClubManager.commendedIdsToSync.Count > 0)
		{
			ClubManager.sync(null, null, false);
		}
	}

	public void OnEditButton()
	{
		// The button toggles by rewriting its UIButtonMessage target, so each click calls the
		// other handler: edit turns it green with save text, and save turns it red with edit text
		// and deselects the input.
		changeEditButton(Color.green, Localization.Localize("save_profile"), "OnSaveButton");
	}
	
	public void OnSaveButton()
	{
		changeEditButton(Color.red, Localization.Localize("edit_profile"), "OnEditButton");
		editButton.selected = false;
	}
	
	/// <summary>
	/// Stores the typed name under MyClubName, which onSyncCallback shows until the synced club
	/// name replaces it.
	/// </summary>
	public void OnSubmit(string name)
	{
		PlayerPrefs.SetString(clubNameKey, name);
	}

	private void changeEditButton(Color color, string text, string functionName)
	{
		editButton.gameObject.GetComponentInChildren<UISlicedSprite>().color = color;
		
		editButton.gameObject.GetComponentInChildren<UILabel>().text = text;
				
		editButton.gameObject.GetComponent<UIButtonMessage>().functionName = functionName;
	}

}
