using UnityEngine;

/// <summary>
/// Simple ScriptableObject class to hold info about sounds played by the engine. This class
/// allows dependency injection via inspector setup for the sounds played during a machine.
/// </summary>
[System.Serializable]
public class MachineSoundSet : ScriptableObject
{
	[Tooltip("Optional looping background music")]
	public AudioClip backgroundMusic = null;

	[Tooltip("Music to play during freespins.")]
	public AudioClip freeSpinsMusic = null;

	[Tooltip("Reel spinning sounds to use for this machine.")]
	public AudioClip[] spinningSounds = new AudioClip[7];

	[Tooltip("Optional sound to override the default spin button sound.")]
	public AudioClip spinButtonSound = null;
	
	[Tooltip("Optional sound to override the default wild get sound.")]
	public AudioClip wildSoundOverride = null;
	
	[Tooltip("Optional sound to override the default wild get sound.")]
	public AudioClip expandingWildOverride = null;

	[Tooltip("Optional bet lock override.")]
	public AudioClip betLockedWarm = null;

	[Tooltip("Optional bet lock override.")]
	public AudioClip betLockedFire = null;

	[Tooltip("Optional bet lock override.")]
	public AudioClip betUnlocked = null;

	[Tooltip("Optional sound to play when starting a respin")]
	public AudioClip respin = null;
	
	[Tooltip("Optional sound to play when some kind of special feature win happens (used differently depending on the machine)")]
	public AudioClip specialFeatureWin = null;

	[Tooltip("Optional sound to play when a symbol as been Locked")]
	public AudioClip symbolLocked = null;
}
