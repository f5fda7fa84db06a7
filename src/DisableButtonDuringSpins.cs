/*
 * Enables or disables a UIButton in the game scene from inspector flags: reel spinning, free
 * spins, power-ups, auto spins and tumble machines. "Start" notifications disable the button at
 * once, while "end" notifications and OnEnable re-evaluate every active condition through
 * ShouldIDisableNow. A button therefore stays disabled while any other chosen condition still
 * holds.
 */
using UnityEngine;


public class DisableButtonDuringSpins : MonoBehaviour 
{
	public bool disableDuringSpins 				= true;
	public bool disableDuringFreeSpins 			= false;
	public bool disableDuringFreePowerUpActive 	= false;
	public bool disableDuringAutoSpins 			= false;
	public bool disableOnTumbleMachines			= false;
	
	private UIButton button;

	/// <summary>
	/// Subscribes only for flags set when Awake runs, so changing a flag afterwards adds no
	/// notifications.
	/// </summary>
	void Awake () 
	{
		button = transform.GetComponent<UIButton>();

		if(disableDuringSpins)
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");	
		}

		if(disableDuringFreeSpins)
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsStart");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsEnd");
		}

		if(disableDuringFreePowerUpActive)
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnPowerUpActivated");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnPowerUpStopped");
		}
		
		if(disableDuringAutoSpins)
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnAutoSpinStart");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnAutoSpinEnd");
		}
	}

	void OnEnable()
	{
		CheckStatus();
	}

	private void CheckStatus()
	{
		// The early return leaves the button as it is while this component is disabled.
		if(enabled == false)
		{
			return;
		}
	
		// Outside the game scene the button state is never changed here.
		if(Game.currentScene == Game.GameScenes.game)
			button.isEnabled = !ShouldIDisableNow();
	}

	private bool ShouldIDisableNow()
	{
		//While the tutorial has focus, clicks are handled by the tutorial
		if(SlotsApp.getGame() != GlobalGameNames.GameNames.JC &&
			MonoSingleton<UITutorialManager>.Instance.IsFocused)
				return false;


		if(disableDuringSpins && MonoSingleton<ReelsManager>.Instance.GetSpinState() != ReelsManager.SpinState.Idle)
		{
			return true;
		}
		
		if(disableDuringFreeSpins)
		{
			// A pending RESPIN counts as a free spin here, so the button stays disabled for it
			// too.
			if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.NextToken() == SlotMachine.SpinType.FREESPIN || 
				MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.NextToken() == SlotMachine.SpinType.RESPIN)
			{
				return true;
			}
		}
		
		if(disableDuringAutoSpins && MonoSingletonSelfGenerating<SlotsEngine>.Instance.HasState(SlotsEngine.State.AUTOSPIN))
		{
			return true;
		}
		
		// This flag has no notification pair; it only takes effect when CheckStatus runs from
		// OnEnable or an end notification.
		if(disableOnTumbleMachines && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Tumble)
		{
			return true;
		}
		
		// The power-up flag is not checked here, so when a power-up stops the button comes back
		// unless another condition still holds.
		return false;
	}
	
	
	private void OnSpinStarted()
	{
		if(disableDuringSpins)
		{
			button.isEnabled = false;
		}
	}

	private void OnSpinEnded()
	{
		CheckStatus();
	}
		
	private void OnFreeSpinsStart()
	{
		if(disableDuringFreeSpins)
		{
			button.isEnabled = false;
		}
	}

	private void OnFreeSpinsEnd()
	{
		CheckStatus();
	}
	
	private void OnAutoSpinStart()
	{
		if(disableDuringAutoSpins)
		{
			button.isEnabled = false;
		}
	}
	
	private void OnAutoSpinEnd()
	{
		CheckStatus();
	}
	
	
	private void OnPowerUpActivated()
	{
		if(disableDuringFreePowerUpActive)
		{
			button.isEnabled = false;
		}
	}

	private void OnPowerUpStopped()
	{
		CheckStatus();
	}
}
