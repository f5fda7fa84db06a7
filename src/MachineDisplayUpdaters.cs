/*
 * Display components that react to payloads pushed down from a machine root: a lifetime winnings
 * label, tweens played on click or on a state change, the VIP early access badge, and a toggle
 * that depends on the lock state. VIP early access is kept in static collections keyed by machine
 * name, which root clicks and the toggle read. Because of that, the badge's first update decides
 * for every button whether a machine counts as early unlocked. The transition manager supplies the
 * clicked button as the point the other buttons are pushed away from.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class MachineTotalWinnings : MachineDisplay {

	[SerializeField] private UILabel totalWinnings;
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if(totalWinnings)
		{
			try
			{
				var levelDef = LevelManager.getLevelDefinition(displayRoot.MachineName);
				var key = "totalWon_" + levelDef.levelName;
				
				decimal total = 0;

				// A total still stored in PlayerPrefs is moved once into the player properties and
				// the key is deleted, so later updates read MachineTotals. A machine with neither
				// shows 0.
				if (PlayerPrefs.HasKey(key)) {
					//check playerprefs first, we need to migrate these to the server before displaying
					total = decimal.Parse(PlayerPrefs.GetFloat(key).ToString(), NumberStyles.Any);
						
					PlayerPrefs.DeleteKey(key);

					decimal migrated = total;
					if (App.Player.Properties.MachineTotals.ContainsKey(levelDef.levelName)) {
						total += App.Player.Properties.MachineTotals[levelDef.levelName];
					}

					App.Player.Properties.AddWinningToMachine(levelDef.levelName, migrated);
				} else if (App.Player.Properties.MachineTotals.ContainsKey(levelDef.levelName)) {
					total = App.Player.Properties.MachineTotals[levelDef.levelName];
				}
				totalWinnings.text = total.ToString(Game.numberFormatInt);

			}
			catch (System.Exception e)
			{
				// Any failure is logged and leaves the label text unchanged.
				Debug.LogError("MachineTotalWinnings::UpdateDisplay(" + condition + ")::" + e.Message + "==" + e.StackTrace);
			}
		}
	}
}


public class MachineTransitionTweenPushAway : MachineDisplay {
	
	[SerializeField] private float pushAwayAmountX = 400.0f;
	
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		switch (condition)
		{
			case UpdateCondition.OnOtherClicked:
				// The direction comes from the sign of the x offset from the clicked button: an
				// offset of +2 gives +1 and a target x of 400. The target's y and z are the
				// offset's own values, and the tween runs for 85% of loadLevelDelay.
				Vector3 penguinToMachine = this.transform.position - MonoSingleton<MachineTransitionTweenManager>.Instance.GetPushAwayPoint().position;
				int moveTowardsRight = penguinToMachine.x > 0.0f ? 1 : -1;
				float zoomFinalPosX = pushAwayAmountX * moveTowardsRight;
				var zoomTween = TweenPosition.Begin(this.gameObject, LevelManager.Instance.loadLevelDelay * .85f, new Vector3(zoomFinalPosX, penguinToMachine.y, penguinToMachine.z));
				zoomTween.method = UITweener.Method.EaseIn;
				break;
		}
	}
}
public class MachineTransitionTweenToPosition : MachineDisplayUpdateSpecific {

	[SerializeField] UITweener[] AdditionalTweensToPlay;

	private TweenTransform _tweenTransform;
	public TweenTransform tweenTransform
	{
		get
		{
			if (null == _tweenTransform)
			{
				_tweenTransform = GetComponent<TweenTransform>();
			}
			return _tweenTransform;
		}
	}

	public override void DoUpdateDisplay(MachineStatePayload machineInfo)
	{
		base.DoUpdateDisplay(machineInfo);
		
		/* apparently we have reasons to create a dup for logo on transition level. */
		var duppedTransform = NGUITools.AddChild(TransitionUI.Instance.logoPanel.gameObject, this.gameObject);
				
		//light transform position to where the logo also starts from machine button.
		GameObject lameFrom = new GameObject("Transition_CloneTransformFrom");
		lameFrom.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,TransitionUI.Instance.logoTweenTo.position.z);

		lameFrom.transform.localRotation = this.transform.localRotation;
		lameFrom.transform.localScale = this.transform.localScale;

		NGUITools.SetActive(this.gameObject, false);

		//get the dup'd transform, 
		var duppedMachineTransfrom = duppedTransform.GetComponent<MachineTransitionTweenToPosition>();

		duppedTransform.AddComponent<DestroyOnLevelWasLoaded>();
		
		var tweenTransform = duppedTransform.transform.GetOrAddComponent<TweenTransform>();
		tweenTransform.delay = 0.0f;
		tweenTransform.duration = 0.6f;
		tweenTransform.method = UITweener.Method.EaseIn;
		tweenTransform.from = lameFrom.transform;
		tweenTransform.to = TransitionUI.Instance.logoTweenTo;
		tweenTransform.Play();
		
		// The duplicate's own AdditionalTweensToPlay are played, not those on the hidden original.
		duppedMachineTransfrom.PlayAdditionalTweens();
	}
	
	public void PlayAdditionalTweens()
	{
		foreach(var tween in this.AdditionalTweensToPlay)
		{
			tween.Play();
		}
	}
}

public class MachineTweenPlayer : MachineDisplayStateChangeSpecific {
	
	[SerializeField] UITweener tween;
	[SerializeField] bool resetBeforePlay = true;
	
	public override void Execute(MachineStatePayload machineInfo)
	{
		// With resetBeforePlay set, the tween restarts from its beginning on each state change.
		if(resetBeforePlay)
		{
			tween.Reset();
		}
		tween.Play();
	}
}

public class MachineVIPEarlyUnlock : MachineDisplay {

	/// <summary>
	/// Compared against the whole number of days left until release.
	/// </summary>
	public static double vipEarlyAccessTime = 7;	//7 days
	public static int vipLevelRequired = 3;
	/// <summary>
	/// Shared by all buttons: holds names whose release date falls inside the early access window,
	/// and root clicks and ToggleBasedOnMachineLocked read it.
	/// </summary>
	public static Dictionary<string, System.DateTime> vipEarlyUnlocked = new Dictionary<string, System.DateTime>(); 
	public static List<string> vipEarlyLocked = new List<string>(); 
	
	public UILabel vipLevelRequirementLabel;
	public UILabel releaseDateLabel;
	private bool thisMachineChecked = false;
	
	void Awake()
	{
		vipLevelRequirementLabel.text = vipLevelRequired.ToString();
	}
	
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		// Only the first update of each instance is evaluated, so later payloads cannot add or
		// remove the early access entry.
		if(!thisMachineChecked)
		{
			thisMachineChecked = true;
			bool comingsoon = LevelManager.isMachineComingsoon(displayRoot.MachineName);
			if(comingsoon && machineInfo.LockedState.ReleaseDate != null && machineInfo.LockedState.ReleaseDate != string.Empty)
			{
				//display release date
				releaseDateLabel.text = machineInfo.LockedState.ReleaseDate;
				System.DateTime machineDate = System.DateTime.Parse(machineInfo.LockedState.ReleaseDate);
				
				// Example: a release date 5 days after the simulated UTC date gives 5 < 7, so the
				// machine is registered as early unlocked. At 7 days or more, the badge is hidden
				// and the entries are removed.
				if((machineDate.Date.Subtract(DateTimeCheat.GetSimulatedUTCDateTime().Date).Days) < vipEarlyAccessTime)
				{
					// Make sure display is shown
					NGUITools.SetActive(this.gameObject, true);
					if(!vipEarlyUnlocked.ContainsKey(displayRoot.MachineName))
					{
						vipEarlyUnlocked.Add(displayRoot.MachineName, machineDate);
					}
					if(!vipEarlyLocked.Contains(displayRoot.MachineName))
					{
						vipEarlyLocked.Add(displayRoot.MachineName);
					}
					
					// Forces reevaluation of locked state.
					displayRoot.UpdateMachineDisplays(UpdateCondition.OnClickedLocked);
				}
				else
				{
					hideRemoveVIPEarlyAccess();
				}
			}
			else
			{
				hideRemoveVIPEarlyAccess();
			}
		}
	}
	
	private void hideRemoveVIPEarlyAccess()
	{
		//remove it
		NGUITools.SetActive(this.gameObject, false);
		if(vipEarlyUnlocked.ContainsKey(displayRoot.MachineName))
		{
			vipEarlyUnlocked.Remove(displayRoot.MachineName);
		}
		if(vipEarlyLocked.Contains(displayRoot.MachineName))
		{
			vipEarlyLocked.Remove(displayRoot.MachineName);
		}
	}
	
	public static bool isVIPEarlyShowing(string machineName)
	{
		//in case we need that click to override it
		if(vipEarlyLocked.Contains(machineName))
		{
			return true;
		}
		return false;
	}
	public static bool isVIPEarlyUnlocked(string machineName)
	{
		if(vipEarlyUnlocked.ContainsKey(machineName))
		{
			return true;
		}
		return false;
	}
	
}

public class ToggleBasedOnMachineLocked : MachineDisplay {
	public bool showIfNeitherVipOrTemporary;
	public bool inverse = true;
	public bool hideIfVIPEarlyAccess = true;
	public bool hideIfTemporarilyUnlocked = true;
	
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelUp");
	}
	
	void OnDestroy()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnLevelUp");
	}
	public void OnLevelUp()
	{
		// Rebuilds a payload around the root's current lock info, so IsLocked compares UnlockLevel
		// with the player's new level.
		this.UpdateDisplay(new MachineStatePayload(this.displayRoot.MachineState.LockedState, this.displayRoot.MachineState.IsNew), UpdateCondition.OnServerUpdated);
	}

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		// The checks run in order: VIP early access hides the object, a temporary unlock hides it,
		// the override shows it when neither applies, and only after those does the lock state
		// decide.
		if(hideIfVIPEarlyAccess && MachineVIPEarlyUnlock.isVIPEarlyUnlocked(displayRoot.MachineName))
		{
			NGUITools.SetActive(this.gameObject, false);
			return;
		}
		
		if(hideIfTemporarilyUnlocked && MachineNewTemporaryUnlock.isNewTemporaryUnlocked(displayRoot.MachineName))
		{
			NGUITools.SetActive(this.gameObject, false);
			return;
		}
		
		if(showIfNeitherVipOrTemporary && !MachineVIPEarlyUnlock.isVIPEarlyUnlocked(displayRoot.MachineName) && !MachineNewTemporaryUnlock.isNewTemporaryUnlocked(displayRoot.MachineName))
		{
			NGUITools.SetActive(this.gameObject, true);
			return;
		}
		
		bool isLocked = machineInfo.LockedState.IsLocked();
		// With inverse set (the default) the object shows for unlocked machines, so a locked
		// payload hides it.
		NGUITools.SetActive(this.gameObject, inverse ? !isLocked : isLocked);
	}
}

public class MachineTransitionTweenManager : MonoSingleton<MachineTransitionTweenManager> {
	[SerializeField] public Transform TweenTo;

	public Transform GetPushAwayPoint()
	{
		// This seems wrong, but it was previously how the code worked :'(
		return MonoSingleton<MachineStateManager>.Instance.ClickedDisplay.transform;
	}
}
