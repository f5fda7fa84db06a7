/*
 * Holds one machine's art, pricing, theme colors and release settings, plus the checks that decide
 * whether it can be played. SetupTimeDate has to run before the time-based checks mean anything.
 * It parses the releaseDate and expirationDate strings into the hidden DateTime fields and sets
 * isTimedRelease and isLimitedTime. It may also disable the machine or schedule a release
 * notification. IsAvailableRightNow and IsStillLocked then combine those times with the player's
 * level and the client version test in isVersionOK.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using pririto.plugins;

[Serializable]
public class LevelDefinition : ScriptableObject
{
    [Serializable]
    public class SpecialSymbolColor
    {
        public string symbolName = "bo";
        public Color color = new Color(1.0f, 0, 1.0f, 1.0f);
    }

    [Header("Atlas & Images")]
    public Texture gameLogo;
    public UIAtlas symbolsAtlas;
    public Texture loadScreen;
    public Texture backgroundTexture;
    
    [SerializeField][HideInInspector]
    public string symbolsAtlasPath;
    [HideInInspector][SerializeField]
    public string loadScreenPath;
    [SerializeField][HideInInspector]
    public string backgroundTexturePath;
    public string levelName = string.Empty;
    /// <summary>
    /// Optional - Actual Name of the machine when machine logo does not match the name of the level defintion. Include empty spaces and special characters.
    /// If this field is empty then use the levelName please.
    /// </summary>
    [Tooltip("Optional - Actual Name of the machine when machine logo does not match the name of the level defintion. Include empty spaces and special characters. If this field is empty then use the levelName please.")]
    public string displayName = string.Empty;

    //the disabled flag can be used to hide this machine entirely.
    [NonSerialized]
    public bool enabled = true;
    [Header("Machine Type")]
    public SlotMachine.MachineType machineType = SlotMachine.MachineType.ReelsOne;
    public bool hasPowerSpins;

    public float price = 1.0f;

    public int unlockLevel = 50;

    public ReelsManager.SpinStyle spinStyle = ReelsManager.SpinStyle.Staggered;

    public LevelManager.MiniGame miniGame = LevelManager.MiniGame.Stairway;

    public int jackpotSeed = 1234567;

    public bool progressiveJackPot;

    public ProgressiveJackpot jackpot;

    [HideInInspector]
    public bool isTimedRelease = false;

    [HideInInspector]
    public bool isLimitedTime = false;

    public string expirationDate;

    [HideInInspector]
    public DateTime expirationDateTime;

    [Header("Content Settings")]
    public bool showInLobby = true;

    public string releaseDate = string.Empty;

    /// <summary>
    /// Stays at DateTime.MinValue when no release date is parsed, which makes the 21-day test in
    /// IsStillLocked false.
    /// </summary>
    [HideInInspector]
    public DateTime releaseDateTime = System.DateTime.MinValue;

    public bool downloadOnly = false;

    public int bundleVersion = 1;

    public int minimumClientVersion = 0;

    [HideInInspector]
    public bool isPlaceHolder = false;

    [Header("Color & Theme")]
    public Color reelsBG = new Color(0.5f, 0.5f, 0.5f, 1.0f);
    public Color background = new Color(0.1f, 0.35f, 1.0f, 1.0f);
    public Color buttons = new Color(0.03f, 1.0f, 0.57f, 1.0f);
    public Color machineLevelColor = new Color(0.078f,0.75f,0.99f, 1.0f);
    public Color spinButtonColor = new Color(1, 0.04f, 0.04f);
    [Tooltip("The symbol resolution for this machine, use this to support multiple resolutions of symbols in the same game (backwards compatability). Most new machines are 200.")]
    public int symbolResolution = 200;
    [Tooltip("Optional background prefab, placed behind each reel")]
    public GameObject reelColumnBGPrefab;
    [Tooltip("Optional background prefab, loaded in by ActivateBackgroundBasedOnMachine")]
    public GameObject customBackgroundPrefab;

    /// <summary>
    /// When true, SetupTimeDate calls SendNotification for a machine whose release falls inside the
    /// show window.
    /// </summary>
    [SerializeField]
    private bool mustSendNotification = false;

    public bool highRollerEnabled = true;

    public MachineSoundSet soundSet;

    public List<SpecialSymbolColor> specialSymbolColors;

    /// <summary>
    /// Example: levelName "Reels" gives "Reels_BG".
    /// </summary>
    public string backgroundSetName { get { return this.levelName + "_BG"; } }

	/// <summary>
	/// Returns false on the first failing check: disabled, player level below unlockLevel (tested
	/// only in play mode), a timed release still ahead, a limited-time machine past expiration, a
	/// client version below minimumClientVersion, or a placeholder.
	/// </summary>
	public bool IsAvailableRightNow
	{
		get
		{
            if (!this.enabled)
            {
                return false;
            }
            if (App.Player.level < this.unlockLevel && UnityEngine.Application.isPlaying)
            {
                return false;
            }
			if(this.isTimedRelease)
			{ 
				// A negative difference means the release moment is still in the future.
				if((DateTimeCheat.UtcNow - this.releaseDateTime).TotalSeconds < 0)
				{
					return false;
				}
			}
			if(this.isLimitedTime)
			{
				// A positive difference means the expiration time has passed.
				if((DateTimeCheat.UtcNow - this.expirationDateTime).TotalSeconds > 0)
				{
					return false;
				}
			}
            if (!this.isVersionOK)
            {
                return false;
            }
            if (this.isPlaceHolder)
            {
                return false;
            }
			return true;
		}
	}
	
	/// <summary>
	/// Version failures and placeholders report not locked. Otherwise a machine counts as locked
	/// while the player is below unlockLevel, in play mode or not, or for under 21 days after its
	/// release time. That 21-day test also covers a release still ahead, whose day count is
	/// negative.
	/// </summary>
	public bool IsStillLocked
	{
		get
		{
            if (!this.isVersionOK)
            {
                return false;
            }
            if (this.isPlaceHolder)
            {
                return false;
            }
			if(App.Player.level < this.unlockLevel)
			{
				return true;
			}
			if((DateTimeCheat.UtcNow - this.releaseDateTime).TotalDays < 21)
			{
				return true;
			}			
			return false;
		}
	}

    public bool isVersionOK
    {
        get
        {
            if (UnityEngine.Application.isEditor)
            {
                return true;
            }

            // Only the second dot-separated segment is compared: "2.37.1" gives 37, and a version
            // with no dot gives 0; Int32.Parse throws if that segment is not a whole number.
            string[] SplittedBundleVersion = DeviceIdPlugin.GetClientVersion().Split('.') ;
            int versionSegment = SplittedBundleVersion.Length > 1 ? System.Int32.Parse(SplittedBundleVersion[1]) : 0;
            if (versionSegment < this.minimumClientVersion)
            {
                return false;
            }
            return true;
        }
    }

	/// <summary>
	/// An empty date string leaves its flag and time untouched, and an unparsable one logs an error
	/// and leaves them untouched as well.
	/// </summary>
	public void SetupTimeDate()
	{
		if(!string.IsNullOrEmpty(this.releaseDate))
		{
			DateTime result;
			if(DateTime.TryParse(this.releaseDate, out result))
			{
				this.isTimedRelease = true;
				this.releaseDateTime = result;

                // On devices where AllowedDevices.CompanyDevice() is true, the comparison clock is
                // moved ahead by DateTimeCheat.Days.
                DateTime releaseDateTime = AllowedDevices.CompanyDevice() ? System.DateTime.Now.AddDays(DateTimeCheat.Days) : System.DateTime.Now;

                System.TimeSpan ts = this.releaseDateTime - releaseDateTime;
                // TimeSpan.Days truncates toward zero, so with daysBeforeReleaseIsShown 7 a
                // release 10.5 days ahead gives 10 and disables the machine, while one 6.9 days
                // ahead gives 6 and stays enabled, as does any past release.
                if (ts.Days >= LevelManager.Instance.daysBeforeReleaseIsShown)
                {
                    this.enabled = false;
                }
                else
                {
                    this.enabled = true;    //for future seed setting purpose
                    if (mustSendNotification)
                        SendNotification();
                }
			}
            else
            {
                D.LogClientError(this.levelName + " could not parse release date: " + this.releaseDate, null);
            }
		}
		
		if(!string.IsNullOrEmpty(this.expirationDate))
		{
			DateTime result;
			if(DateTime.TryParse(this.expirationDate, out result))
			{
				this.isLimitedTime = true;
				this.expirationDateTime = result;
			}
            else
            {
                D.LogClientError(this.levelName + " could not parse expiration date: " + this.expirationDate, null);
            }
		}
	}

    public void SendNotification()
    {
        // Returns unless the release is still ahead of the possibly shifted clock; the PlayerPrefs
        // key limits the notification to once per machine per device, and it is saved before
        // posting.
        DateTime releaseDateTime = AllowedDevices.CompanyDevice() ? System.DateTime.Now.AddDays(DateTimeCheat.Days) : System.DateTime.Now;

        if (this.releaseDateTime <= releaseDateTime)
            return;

        if (PlayerPrefs.HasKey("mac_re_pn_" + this.levelName))
            return;

        PlayerPrefs.SetInt("mac_re_pn_" + this.levelName, 1);
        PlayerPrefs.Save();

        // Scheduled for 9:00 local time on the release day, then converted to UTC for the plugin.
        DateTime releaseTime = new DateTime(this.releaseDateTime.Year, this.releaseDateTime.Month, this.releaseDateTime.Day, 5+4, 0, 0, DateTimeKind.Local);
        
        LocalNotificationsPlugin.PostNotification(NotificationType.NEW_MACHINE, releaseTime.ToUniversalTime(), NotificationInterval.NO_INTERVAL, 
            "NEW Slot Machine released! Give it a Spin!");
    }

    /// <summary>
    /// Returns the first entry whose name matches exactly, else defaultColor; a null list throws in
    /// the foreach.
    /// </summary>
    public Color GetSpecialSymbolColor(string symbolName, Color defaultColor)
    {
        foreach (SpecialSymbolColor specialSymbolColor in this.specialSymbolColors)
        {
            if (specialSymbolColor.symbolName == symbolName)
                return specialSymbolColor.color;
        }
        return defaultColor;
    }
}
