/*
 * Drives an automated test run: Init turns auto-play on, picks how many spins remain before the
 * next level load, subscribes this object to spin and mini-game notifications, shows the info
 * panel and schedules SpinAgain half a second later. The counters and the playing flag are static,
 * so they outlast a scene reload, and Awake on a new instance restarts the run while playing is
 * still set. Other debug scripts read playing and increase levelsPlayed, and updateInfoLabel shows
 * every counter.
 */
using UnityEngine;
using System;
using System.Timers;

public class AutoPlaySelf : MonoBehaviour
{
	/// <summary>
	/// Session totals. They are static, so they survive scene loads and other classes can add to
	/// them.
	/// </summary>
	public static int spinsPlayed;
	public static int stairwaysPlayed;
	public static int levelsPlayed;
	
    public UIPanel infoPanel;
    public UILabel infoLabel;
	
    public UIButton backButtonForLevelChange;
	
    public int spinsLeft = 500;
	
    public int spinsMin = 5;
    public int spinsMax = 15;
	
    public string GameSceneName = "Bible_Game";
    public string MainMenuSceneName = "Bible_MainMenu";
	
	public static bool playing = false;
	
    void Awake()
    {
        if (infoPanel)
        {
            NGUITools.SetActive(infoPanel.gameObject, false);
        }
        if (playing)
        {
            Init();
        }
    }

    void Update()
    {
    }
	
    public void Init()
    {
        print("Auto Play");
        playing = true;
        // The int overload excludes the upper bound, so with 5 and 15 the count is 5 to 14.
        spinsLeft = UnityEngine.Random.Range(spinsMin, spinsMax);
        updateInfoLabel();
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnMiniGameComplete");
		
        if (infoPanel)
        {
            NGUITools.SetActive(infoPanel.gameObject, true);
        }
        Invoke("SpinAgain", 0.5f);
    }
	
    public void Play()
    {
        playing = true;
        Init();
    }
	
    public void Stop()
    {
        playing = false;
        if (infoPanel)
        {
            NGUITools.SetActive(infoPanel.gameObject, false);
        }
    }
	
    public void OnMiniGameComplete(Notification notification)
    {
        stairwaysPlayed += 1;
        updateInfoLabel();
    }
	
    public void updateInfoLabel()
    {
        // Only the hours, minutes and seconds parts are shown, so whole days drop out: 90,000
        // seconds displays as 01:00:00.
        TimeSpan t = TimeSpan.FromSeconds(Time.realtimeSinceStartup);
        string upTime = string.Format("{0:D2}:{1:D2}:{2:D2}",
                                         t.Hours,
                                         t.Minutes,
                                         t.Seconds);
        string labelString = string.Empty;
        if (infoLabel)
        {
            labelString = "Total Spins: " + spinsPlayed.ToString("#,##0") +
                            "\nTotal Stairways: " + stairwaysPlayed.ToString("#,##0") +
                            "\nTotal Level Loads: " + levelsPlayed.ToString("#,##0") + " (next in " + spinsLeft + " spins)" +
                            "\nMem: " + System.GC.GetTotalMemory(false).ToString("#,##0") +
                            "\nUptime: " + upTime;
            infoLabel.text = labelString;
            Debug.Log(labelString);
        }
    }
}
