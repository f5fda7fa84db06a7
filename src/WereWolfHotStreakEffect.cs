/*
 * Drives a three-state werewolf effect (Off, Warming, HotStreak) from the end of each spin. Each
 * spin end reads the machine's hotStreak flag and the engine's betSelectionLocked to pick a
 * transition. Each transition method acts only from its expected prior state, toggling the two
 * effect roots, playing a sound, and hiding or showing the top bar.
 */
using UnityEngine;

public class WereWolfHotStreakEffect : MonoBehaviour 
{
	public enum HotStreakState
	{
		Off,
		Warming,
		HotStreak,
	}

	public HotStreakState state;

	WerewolfSlotMachine werewolfMachine;

    [Header("Warming up effect")]
	public Transform warmingRoot;
    [Header("Hot Streak effect")]
	public Transform hotStreakRoot;

	void Start ()
	{
		werewolfMachine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as WerewolfSlotMachine;
		// On any other machine type no observer is added, so after the deactivation below the
		// effect stays Off.
		if(werewolfMachine != null)
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		}

		NGUITools.SetActiveSelf(warmingRoot.gameObject, false);
		NGUITools.SetActiveSelf(hotStreakRoot.gameObject, false);
		state = HotStreakState.Off;
	}

	void OnSpinEnded()
	{
		if(!werewolfMachine.hotStreak && MonoSingletonSelfGenerating<SlotsEngine>.Instance.betSelectionLocked)
		{
			StartWarming();
		}
		else if(werewolfMachine.hotStreak)
		{
			StartHotStreak();
		}
		else
		{
			StopHotStreak();
		}
	}

	void StartWarming()
	{
		if(state == HotStreakState.Off)
		{
			state = HotStreakState.Warming;
			NGUITools.SetActiveSelf(warmingRoot.gameObject, true);
			NGUITools.SetActiveSelf(hotStreakRoot.gameObject, false);
            SoundManager.PlaySFX(MonoSingleton<SlotsSounds>.Instance.controls.betLockedWarm);
			MonoSingleton<GameControlUI>.Instance.HideTopBar();
		}
	}

	void StartHotStreak()
	{
		// HotStreak is reached only through Warming. If hotStreak is already true while the state
		// is Off, this does nothing and the effect stays Off.
		if(state == HotStreakState.Warming)
		{
			state = HotStreakState.HotStreak;
			NGUITools.SetActiveSelf(warmingRoot.gameObject, false);
			NGUITools.SetActiveSelf(hotStreakRoot.gameObject, true);
            SoundManager.PlaySFX(MonoSingleton<SlotsSounds>.Instance.controls.betLockedFire);
		}
	}

	void StopHotStreak()
	{
		if(state != HotStreakState.Off)
		{
			state = HotStreakState.Off;
			NGUITools.SetActiveSelf(warmingRoot.gameObject, false);
			NGUITools.SetActiveSelf(hotStreakRoot.gameObject, false);
            SoundManager.PlaySFX(MonoSingleton<SlotsSounds>.Instance.controls.betUnlocked);
			MonoSingleton<GameControlUI>.Instance.ShowTopBar();
		}
	}
}
