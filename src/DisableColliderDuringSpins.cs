/*
 * Turns this object's Collider on and off in the game scene to match spins, free spins, power-ups
 * and auto spins, following the same notification pattern as the button version. Start
 * notifications disable the collider directly, and end notifications and OnEnable recompute it
 * from all selected conditions.
 */
using UnityEngine;

public class DisableColliderDuringSpins : MonoBehaviour 
{
	public bool disableDuringSpins 				= true;
	public bool disableDuringFreeSpins 			= false;
	public bool disableDuringFreePowerUpActive 	= false;
	public bool disableDuringAutoSpins 			= false;
	
	/// <summary>
	/// The "new" modifier hides the inherited Component.collider member, so this field holds the
	/// Collider found in Awake.
	/// </summary>
	private new Collider collider;

	void Awake () 
	{
		collider = transform.GetComponent<Collider>();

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
		// Unlike the button version, there is no check on the component's own enabled state.
		if(Game.currentScene == Game.GameScenes.game)
			collider.enabled  = !ShouldIDisableNow();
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
		
		// Only FREESPIN counts here; a pending RESPIN does not disable the collider.
		if(disableDuringFreeSpins && MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.NextToken() == SlotMachine.SpinType.FREESPIN)
		{
			return true;
		}
		
		if(disableDuringAutoSpins && MonoSingletonSelfGenerating<SlotsEngine>.Instance.HasState(SlotsEngine.State.AUTOSPIN))
		{
			return true;
		}
		
		// Power-up state is not rechecked, so OnPowerUpStopped re-enables the collider unless
		// another condition still applies.
		return false;
	}
	
	
	private void OnSpinStarted()
	{
		if(disableDuringSpins)
		{
			collider.enabled = false;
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
			collider.enabled = false;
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
			collider.enabled = false;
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
			collider.enabled = false;
		}
	}

	private void OnPowerUpStopped()
	{
		CheckStatus();
	}
}
