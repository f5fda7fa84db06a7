/*
 * Shows a check-off state: the checked sprite fades in or out over 0.15 s, the ready sprite is
 * toggled, and SetColor tints the particles and both sprites alike.
 */
using UnityEngine;

public class BonusCollectCheckOffItem : MonoBehaviour 
{
	public UISprite checkedSprite;
	public UISprite readySprite;
	public ParticleSystem particles;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Plays the particle burst and also clears the ready marker once checked.
	/// </summary>
	public void SetChecked()
	{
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
			TweenAlpha.Begin(checkedSprite.gameObject, 0.15f, 1f);
		}
		else
		{
			TweenAlpha.Begin(checkedSprite.gameObject, 0.15f, 0f);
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
