/*
 * Base class for light effects whose virtual hooks, including the IDLE, ACTION or REWARD state
 * change, do nothing until a subclass overrides them.
 */
using UnityEngine;
using System;

public class BaseLightEffects : MonoBehaviour
{
	#region Public Enum
	public enum STATE
	{
		IDLE,
		ACTION,
		REWARD
	};
	#endregion

	#region Public Method
	public virtual void PlayIdleAnimations()
	{
	}

	public virtual void PlaySpinAnimation()
	{
	}

	public virtual void ForceStopAllAnimations()
	{
	}

	public virtual void ChangeState( STATE state )
	{
	}

	public virtual void Idle1()
	{
	}

	#endregion
}
