using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Responsible for controlling the lights that are on the BonusWheel.
/// Animation for the BonusWheel lights as a gameObject when opening.
/// </summary>
public class LightEffects : BaseLightEffects
{
	/// <summary>
	/// Reference for the entire set of lights active for the bonus wheel windows
	/// </summary>
	public GameObject[] lights;

	/// <summary>
	/// Ellupsed seconds between idle loops.
	/// </summary>
	private float idleTimer = 0;

	/// <summary>
	/// The short delay between the first flicker in a sequence and the next one
	/// </summary>
	public float flickerSequenceDelay = 0.1f;

	/// <summary>
	/// The time between the grouping of light to be on and the next grouping
	/// </summary>
	public float evenLightDuration = 0.2f;

	/// <summary>
	/// The time between the grouping of light to be on and the next grouping of lights.
	/// </summary>
	public float oddLightDuration = 0.2f;

	/// <summary>
	/// The time between lights racing around the BonusWheel.
	/// </summary>
	public float fillDelay = 0.2f;

	/// <summary>
	/// The duration of the idle sequence1 state.
	/// </summary>
	public float idleStateDuration1 = 3f;

	/// <summary>
	/// The duration of the idle sequence2 state.
	/// </summary>
	public float idleStateDuration2 = 3f;

	/// <summary>
	/// The duration of the spin sequence state.
	/// </summary>
	public float spinStateDuration = 3f;

	/// <summary>
	/// Whether the idle animation should change between the two options
	/// </summary>
	private bool idleAnimChange = false;
	private bool forceStopIdle = false;

	private void OnEnable ()
	{
		this.SetAllLights (false);
	}

	// === Abstract Member Implementation =================================================
	/// <summary>
	/// Play Idle Type Animations.
	/// </summary>
	public override void PlayIdleAnimations ()
	{
		if (!enabled)
		{
			return;
		}

		StartCoroutine (this.IdleCountDownLoop (0));
	}

	/// <summary>
	/// Play Spin Type Animations.
	/// </summary>
	public override void PlaySpinAnimation ()
	{
		if (!enabled)
		{
			return;
		}

		StartCoroutine (this.SpinCountDownLoop ());
	}

	/// <summary>
	/// Force all animations to stop immediately.
	/// </summary>
	public override void ForceStopAllAnimations ()
	{
		this.CancelInvoke();
		this.StopAllCoroutines ();
	}

	/// <summary>
	/// Changes the state of the animations.
	/// </summary>
	/// <param name='state'>
	/// New state enum.
	/// </param>
	public override void ChangeState (BaseLightEffects.STATE state)
	{
		this.ForceStopAllAnimations ();

		// This line avoids a strange NPE/crash/like scenario with the sounds.
		if ( !gameObject.activeSelf || !gameObject.activeInHierarchy )
		{
			return;
		}

		switch (state)
		{
		case BaseLightEffects.STATE.IDLE:
			PlayIdleAnimations ();
			break;

		case BaseLightEffects.STATE.ACTION:
			PlaySpinAnimation ();
			break;

		case BaseLightEffects.STATE.REWARD:

			break;
		}
	}
	// ====================================================================================
	#region Internal Methods
	/// <summary>
	/// Adjusts the light based on the input
	/// </summary>
	/// <param name="lightIndex">Light index.</param>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	private void AffectLight(int lightIndex, bool isActive)
	{
		NGUITools.SetActive(this.lights[lightIndex], isActive);
	}

	/// <summary>
	/// Turns all the lights on or off based on the input
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	private void SetAllLights(bool isActive)
	{
		for (int i = 0; i < lights.Length; i++)
		{
			this.AffectLight(i, isActive);
		}
	}

	/// <summary>
	/// Plays a sequence of flicker type lights in a clockwise rotation.
	/// </summary>
	private void PlayLightFlickerSequenceCW()
	{
		if (!this.enabled)
		{
			return;
		}

		this.StartCoroutine(this.FlickerSequence(lights.Length - 1, true));	
	}

	/// <summary>
	/// Plays a sequence of flicker type lights in a counter clockwise rotation.
	/// </summary>
	private void PlayLightFlickerSequenceCWW()
	{
		if (!this.enabled)
		{
			return;
		}

		this.StartCoroutine(this.FlickerSequence(0, false));	
	}
	
	/// <summary>
	/// Flickers the light off and on using odd light durations.
	/// </summary>
	private void PlayOddLights()
	{
		if (!this.enabled)
		{
			return;
		}

		for (int i = 1; i < lights.Length; i += 2)
		{
			this.StartCoroutine(this.AutoToggleLight(i, oddLightDuration));
		}
	}

	/// <summary>
	/// Flickers the light off and on using even light durations.
	/// </summary>
	private void PlayEvenLights()
	{
		if (!this.enabled)
		{
			return;
		}

		for (int i = 0; i < lights.Length; i += 2)
		{
			this.StartCoroutine(this.AutoToggleLight(i, evenLightDuration));
		}
	}

	/// <summary>
	/// Fills up all of the light in a clockwise or counter clockwise direction
	/// </summary>
	/// <param name="clockWise">If set to <c>true</c> direction.</param>
	private void PlayFillInOut(bool clockWise)
	{
		if (!this.enabled)
		{
			return;
		}

		this.StartCoroutine(this.FillInOut(clockWise));
	}

	/// <summary>
	/// Plays the fill in out type animations clockwise.
	/// </summary>
	private void PlayFillInOutCW()
	{
		PlayFillInOut(true);
	}

	/// <summary>
	/// Plays the fill in out type animations counter clockwise.
	/// </summary>
	private void PlayFillInOutCCW()
	{
		PlayFillInOut(false);
	}

	/// <summary>
	/// First idle animation
	/// </summary>
	public override void Idle1()
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}

		this.InvokeRepeating("PlayEvenLights", evenLightDuration * 2f, evenLightDuration * 2f);

		this.InvokeRepeating("PlayOddLights", oddLightDuration * 2f + evenLightDuration, oddLightDuration * 2f);
	}

	/// <summary>
	/// Second idle animation.
	/// </summary>
	private void Idle2()
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}

		this.InvokeRepeating("PlayLightFlickerSequenceCW", flickerSequenceDelay*7f, flickerSequenceDelay*7f);
	}

	/// <summary>
	/// Spin Animation.
	/// </summary>
	private void SpinAnimation()
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}

		this.InvokeRepeating("PlayFillInOutCCW", 0, fillDelay * lights.Length * 2);
	}
	#endregion
	#region IEnumerators
	/// <summary>
	/// Sets the Light Status using recursion.
	/// </summary>
	/// <returns>The fill.</returns>
	/// <param name="index">Index.</param>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	/// <param name="clockWise">If set to <c>true</c> clock wise.</param>
	private IEnumerator Fill(int index, bool isActive, bool clockWise)
	{
		if(clockWise && index < 0)
		{
			yield break;
		}
		else if(!clockWise && index >= lights.Length)
		{
			yield break;
		}

		this.AffectLight(index, isActive);

		yield return new WaitForSeconds(fillDelay);
		yield return StartCoroutine(this.Fill(!clockWise ? index + 1: index - 1, isActive, clockWise));

	}

	/// <summary>
	/// Fills the old & new lights in preparation for spin.
	/// </summary>
	/// <returns>The in out.</returns>
	/// <param name="clockWise">If set to <c>true</c> clock wise.</param>
	private IEnumerator FillInOut(bool clockWise)
	{
		StartCoroutine(this.Fill(!clockWise ? 0 : lights.Length - 1, true, clockWise));
		yield return new WaitForSeconds(fillDelay * (lights.Length + 6));

		StartCoroutine(this.Fill(!clockWise ? 0 : lights.Length - 1, false, clockWise));
	}


	/// <summary>
	/// Turns off and on a specific light in the order of the other lights
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="clockWise">If set to <c>true</c> clock wise.</param>
	private IEnumerator FlickerSequence(int index, bool clockWise)
	{

		if(clockWise && index < 0)
		{
			yield break;
		}
		else if(!clockWise && index >= lights.Length)
		{
			yield break;
		}
		
		this.AffectLight(index, true);

		yield return new WaitForSeconds(flickerSequenceDelay);
		this.AffectLight(index, false);

		yield return StartCoroutine(this.FlickerSequence(!clockWise ? index + 1: index - 1, clockWise));
	}

	/// <summary>
	/// Turns off and on a specific light for a given duration
	/// </summary>
	/// <param name="lightIndex">Light index.</param>
	/// <param name="duration">Duration.</param>
	private IEnumerator AutoToggleLight(int lightIndex, float duration)
	{
		this.AffectLight(lightIndex, true);

		yield return new WaitForSeconds(duration);
		this.AffectLight(lightIndex, false);
	}

	/// <summary>
	/// Chain Idle animation states together until told otherwise.
	/// </summary>
	/// <returns>The down loop.</returns>
	/// <param name="duration">Duration.</param>
	private IEnumerator IdleCountDownLoop(float duration)
	{
		yield return new WaitForSeconds(duration);

		this.CancelInvoke();
		// This is block is to set which idle animation we should run next

		if (idleAnimChange)
		{
			yield return new WaitForSeconds(flickerSequenceDelay * lights.Length);
			idleAnimChange = false;
			this.Idle1();
		}
		else
		{
			idleAnimChange = true;
			this.Idle2();
		}

		yield return StartCoroutine(this.IdleCountDownLoop(idleAnimChange ? idleStateDuration2 : idleStateDuration1));
	}

	/// <summary>
	/// Chain the Spin animation state together until told otherwise.
	/// </summary>
	/// <returns>The down loop.</returns>
	private IEnumerator SpinCountDownLoop()
	{
		this.SpinAnimation();
		yield return new WaitForSeconds(this.spinStateDuration);

		this.CancelInvoke();
	}
	#endregion
}
