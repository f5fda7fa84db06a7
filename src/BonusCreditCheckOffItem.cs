/*
 * Drives one check-off marker: fades its checked sprite in or out over 0.15 seconds, shows or
 * hides its ready sprite, and tints both sprites and the particles with one color.
 */
using UnityEngine;

public class BonusCreditCheckOffItem : MonoBehaviour 
{
	public UISprite checkedSprite;
	public UISprite readySprite;
	public ParticleSystem particles;

	
	public void Start()
	{	
	}
	
	public void Update()
	{
	}
	
	/////////
	
	public void SetChecked()
	{
		// Checking also plays the particles and clears the ready marker.
		SetCheckState(true);
		particles.Play();
		SetReady(false);
	}
	
	public void SetUnchecked()
	{
		SetCheckState(false);
		SetReady(false);
	}
	
	public void SetCheckState(bool state)
	{
		if (state)
		{
			TweenAlpha.Begin(checkedSprite.gameObject, 0.15f, 1);
		}
		else
		{
			TweenAlpha.Begin(checkedSprite.gameObject, 0.15f, 0);
		}
	}
	
	public void SetReady(bool state)
	{
		NGUITools.SetActive(readySprite.gameObject, state);
	}
	
	public void SetColor(Color color)
	{
		particles.startColor = color;
		checkedSprite.color = color;
		readySprite.color = color;
	}
}
