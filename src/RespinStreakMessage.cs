/*
 * Switches between two alternative streak messages, shows or hides the whole message, and fires a
 * streak particle burst on the last reel.
 */
using UnityEngine;

public class RespinStreakMessage : MonoBehaviour
{
	public GameObject casinoMessage;
	public GameObject pitsMessage;
	public ParticleSystem[] reelParticles;

	public void Start()
	{
	}
	
	public void PlayIntialLockedParticle()
	{
		// Reel indices start at zero, so numberOfReels - 1 targets the rightmost reel.
		MonoSingleton<ReelsManager>.Instance.reelFX.Play<ReelFX.ReelFXTypeStreakParticleBurst>(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels - 1);
	}

	public void SetCasinoMessage()
	{
		// Only one of the two messages is ever left active by these setters.
		NGUITools.SetActive(casinoMessage, true);
		NGUITools.SetActive(pitsMessage, false);
	}

	public void SetPitsMessage()
	{
		NGUITools.SetActive(casinoMessage, false);
		NGUITools.SetActive(pitsMessage, true);
	}	
	
	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
	}
	
	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
