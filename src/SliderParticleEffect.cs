/*
 * Drives an energy-orb particle effect and its optional tweens: starting plays them forward from
 * the beginning, and stopping halts the particles and reverses the tweens.
 */
using UnityEngine;

public class SliderParticleEffect : MonoBehaviour 

{
	public TweenAlpha energyOrbsAlpha; // This var gets set in editor.
	public TweenScale energyOrbsScale; 
	public ParticleSystem energyOrbs;
	public TweenColor energyOrbsColor;
	public Transform minVisiblePoint;

	
	public void Start()
	{
	}

	public void Update()
	{
		
	}
	
	
	public void StartEffect()
	{
		PowerUpSliderEffect(true);
	}
	
	public void StopEffect()
	{
		PowerUpSliderEffect(false);
	}
	
	public void PowerUpSliderEffect(bool trueFalse)
	{
		
		if (trueFalse)
		{
			energyOrbs.Play();
			
			// Unassigned tweens are skipped, but energyOrbs is used without a check.
			if(energyOrbsScale)
			{
				// Reset rewinds the tween, so each start replays from the beginning.
				energyOrbsScale.Reset();
				energyOrbsScale.Play(trueFalse);
			}
			if(energyOrbsAlpha)
			{
				energyOrbsAlpha.Reset();
				energyOrbsAlpha.Play(trueFalse);
			}
			if(energyOrbsColor)
			{
				energyOrbsColor.Reset();
				energyOrbsColor.Play(trueFalse);
			}
		}
		else 
		{
			energyOrbs.Stop();
			
			// No Reset here, so the reverse play continues from wherever the forward tween
			// reached.
			if(energyOrbsScale)
			{
				energyOrbsScale.Play(trueFalse);
			}
			if(energyOrbsAlpha)
			{
				energyOrbsAlpha.Play(trueFalse);
			}
			if(energyOrbsColor)
			{
				energyOrbsColor.Play(trueFalse);
			}
		}
		
	}
	
	
	private bool isMinVisible()
	{
		if(minVisiblePoint==null)
			return true;
		
		// Visible when minVisiblePoint lies left of this object in world x, or when no point is
		// set.
		if(minVisiblePoint.position.x < transform.position.x)
			return true;
		else
			return false;
	}
}
