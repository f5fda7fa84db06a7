/*
 * Shows a short level-up popup for the current machine. On enable it hides its panels, then after
 * 0.15 seconds fades in the display and flying coins, shrinks and regrows the machine level label,
 * and shows a bonus total on each frame update. Timed Invoke calls then show the collect panel,
 * fade everything out and deactivate the object, with the double-up button raised meanwhile. When
 * free spins are showing, it only refreshes experience and disables itself. Machine data comes
 * from MachineLeveling, either directly or through the instantiator callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusMachineLevelupMiniDisplay : FrameSkipper
{
	public UIPanel flyingCoinsPanel;
	public UIPanel bonusMiniDisplayPanel;
	public SetUISpriteToMachineLogo machineLogoSprite;
	public BonusMachinesManager bonusMachinesManager;
	public Transform rootToMove;
	private LevelManager levelManager;
	

    public UIPanel bonucCollectPanel;

	public UILabel bonusCollectTotal;

	private int bonusCollectTotalValue;

	public Transform extraGlow;
	public Transform machineLevelLabelRoot;

	/// <summary>
	/// Starts at 5 and drops in DestinationReached, so the label shows the total minus the
	/// remaining hits; after five hits it shows the full total.
	/// </summary>
	private int bonusDiff;
	
	public AudioClip levelupSound;
    public GameObject doubleUpButton;

    public List<string> machinesToHighlight = new List<string> ();

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnCollectBonus");
	}

	/// <summary>
	/// Runs on the FrameSkipper schedule; for example, a total of 500 with bonusDiff 3 shows 497.
	/// </summary>
	protected override void UpdateLogic()
	{
		bonusCollectTotal.text = (bonusCollectTotalValue - bonusDiff).ToString();
	}

	void OnEnable()
	{
		MachineLeveling ml = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, onMachineLeveling) as MachineLeveling;


		if (FreeSpinUI.Instance.ShowingFreeSpinUI)
		{
			if (ml != null)
			{
				ml.RefreshExperienceInstant(string.Empty);
			}

			// Deactivates itself before any panel or timer setup, so the rest of OnEnable does not
			// run.
			NGUITools.SetActive(gameObject, false);
			return;
		}

		levelManager = FindObjectOfType(typeof(LevelManager)) as LevelManager;
		
		if (machineLogoSprite)
		{
			machineLogoSprite.SetLogoToMachine(LevelManager.CurrentLevel.levelName);
		}
		
		bonusDiff = 5;

        NGUITools.SetActive(bonucCollectPanel.gameObject, false);
		
		if (extraGlow)
		{
			NGUITools.SetActive(extraGlow.gameObject, true);
		}
		
		NGUITools.SetActive(bonusMiniDisplayPanel.gameObject, false);
		NGUITools.SetActive(flyingCoinsPanel.gameObject, false);
	
		CancelInvoke();
		Invoke("ShowPanel", 0.15f);

		if (ml!= null )
		{
			bonusCollectTotalValue = ml.getTotalBonus();
		}
	}	

	void ShowDailyBonusButton()
	{
        NGUITools.SetActive(bonucCollectPanel.gameObject, true);
	}

	void HideDailyBonusButton()
	{
		NGUITools.SetActive(bonucCollectPanel.gameObject, false);
	}

	void ShowPanel()
	{
        if (doubleUpButton)
        {
            doubleUpButton.transform.localPosition = new Vector3(doubleUpButton.transform.localPosition.x, 156f, 0f);
        }

		NGUITools.SetActive(bonusMiniDisplayPanel.gameObject, true);
		NGUITools.SetActive(flyingCoinsPanel.gameObject, true);
		TweenAlpha.Begin(bonusMiniDisplayPanel.gameObject, 0.22f, 1);
		TweenAlpha.Begin(flyingCoinsPanel.gameObject, 0.22f, 1).delay = 0.2f;

		// Cancels the pending ShowPanel call, then schedules the collect panel at 1.74 s and the
		// fade-out at 4.1 s; HidePanel in turn schedules DisablePanel 2 s later.
		CancelInvoke();

		Invoke("ShowDailyBonusButton", 1.74f);
		Invoke("HidePanel", 4.1f);

		StartCoroutine(ShowLevelUpSwap());
		if (levelupSound)
		{
			SoundManager.PlaySFX(levelupSound);
		}
      
	}
	
	void HidePanel()
	{
		TweenAlpha.Begin(bonusMiniDisplayPanel.gameObject, 1f, 0);
		TweenAlpha.Begin(flyingCoinsPanel.gameObject, 1f, 0);
		Invoke("DisablePanel", 2f);
	}

	void DisablePanel()
	{
		NGUITools.SetActive(bonusMiniDisplayPanel.gameObject, false);
		NGUITools.SetActive(flyingCoinsPanel.gameObject, false);
        NGUITools.SetActive(this.gameObject, false);		

        bonucCollectPanel.gameObject.SendMessage("FadeOut", SendMessageOptions.DontRequireReceiver);
        Invoke("SetBackDoubleUpButton", 4f);
	}


	/// <summary>
	/// Shrinks the label to near zero over 0.5 s, refreshes its text from MachineLeveling while it
	/// is invisible, then pops it from 1.5 back to normal scale.
	/// </summary>
	IEnumerator ShowLevelUpSwap()
	{
		if (machineLevelLabelRoot == null)
			yield break;
		
		
		TweenScale.Begin(machineLevelLabelRoot.gameObject, 0.5f, new Vector3(0.01f, 0.01f, 0.01f));
		yield return new WaitForSeconds(0.51f);
		
		MachineLeveling ml = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, null) as MachineLeveling;
		if (ml)
		{			
			ml.refreshLevelLabel();
		}
		
		machineLevelLabelRoot.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		
		TweenScale.Begin(machineLevelLabelRoot.gameObject, 0.5f, new Vector3(1f, 1f, 1f));
	}

    private void SetHighlightMachine(string machineName)
    {
        levelManager = FindObjectOfType(typeof(LevelManager)) as LevelManager;

        // Names are queued so a request made before LevelManager is found can be applied later by
        // doSetHighlightMatching.
        machinesToHighlight.Add(machineName);

		doSetHighlightMatching();
    }

	void doSetHighlightMatching()
    {
        if (levelManager && bonusMachinesManager != null)
        {
            bool foundMachine = false;

            // Each queued name moves rootToMove in turn, so the last one found sets the final
            // position; the queue is emptied only when the lookups ran.
            foreach (string curMachine in machinesToHighlight)
            {
                foundMachine = false;

                for (int l = 0; l < levelManager.levels.Length; l++)
                {
                    if (levelManager.levels[l].levelName == curMachine)
                    {
                        Vector3 machinePosition = Vector3.zero;
                        if (bonusMachinesManager.machinesSprite[l])
                        {
                            machinePosition = bonusMachinesManager.machinesSprite[l].transform.parent.position;
                        }
                        else if (bonusMachinesManager.machinesTexture[l])
                        {
                            machinePosition = bonusMachinesManager.machinesTexture[l].transform.parent.position;
                        }

                        rootToMove.transform.position = machinePosition;
                        foundMachine = true;
                        break;
                    }
                }

                // In the editor, a name that was not found still reaches the logo call instead of
                // logging an error.
                if (!foundMachine && !Application.isEditor)
                {
                    Debug.LogError("Did not find machine " + curMachine + " in LevelManager");
                }
                else
                {
                    machineLogoSprite.SetLogoToMachine(curMachine);
                }
            }
            
            machinesToHighlight.Clear();
        }
    }
	
	void  onMachineLeveling (Component comp)
	{
		MachineLeveling ml = comp as MachineLeveling;

		// Runs with the instance once the instantiator provides it; refreshes the total, label and
		// experience, then applies any queued highlights.
		bonusCollectTotalValue = ml.getTotalBonus();
		ml.refreshLevelLabel();
		ml.RefreshExperienceInstant(string.Empty);

		doSetHighlightMatching();
	}
	
	
	void DestinationReached()
	{
		// Each call lowers the remaining count by one and gives the collect panel a short elastic
		// punch.
		bonusDiff--;
		GoTweenConfig goConfig = new GoTweenConfig();
		goConfig.localPosition(new Vector3(12, 0, 12), true);
		goConfig.setEaseType(GoEaseType.ElasticPunch);
		Go.to(bonucCollectPanel.transform, 0.08f, goConfig);
	}

    public void OnCollectBonus(Notification notification){
        GameControlUI.Instance.HideSpinControls();
    }

    void SetBackDoubleUpButton()
    {
        if (doubleUpButton)
        {
            doubleUpButton.transform.localPosition = new Vector3(doubleUpButton.transform.localPosition.x, 110f, 0f);
        }
    }
}
