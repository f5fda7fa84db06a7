/*
 * A singleton MonoBehaviour that holds the game's sound clips in serializable groups, plus music
 * tracks and a SoundManager prefab that Awake instantiates. Start copies the clips a machine may
 * override into their Original fields and keeps the object across scenes. On each later scene load
 * it applies the current level's soundSet overrides in the game scene, or restores the copies
 * elsewhere, then stops sound effects. Playback goes through SoundManager's static API, with
 * capped IDs defaulting to "UI". SoundSequence keeps its own clip index, which ResetSoundSequences
 * rewinds.
 */
using UnityEngine;

public class SlotsSounds : MonoSingleton<SlotsSounds>
{
	[Tooltip("Debug sound events and sounds not found")]
	public bool debug = false;

	// ===========================
	// CLASSES
	// ===========================

	[System.Serializable]
	public class SoundEffectsRewards
	{
		public AudioClip getCoupon = null;
		public AudioClip getKey = null;
		public AudioClip getStar = null;
		public AudioClip getWild = null;
		/// <summary>
		/// Filled by InitOriginalSounds so a machine's getWild override can be undone;
		/// NonSerialized keeps it out of the saved inspector data.
		/// </summary>
		[System.NonSerialized]
		public AudioClip getWildOriginal;
		public AudioClip freeSpinsStartSound = null;
		public AudioClip stairwayStartSound = null;
		public AudioClip levelUp = null;
		public AudioClip levelUpVIP = null;
		public AudioClip powerupChargeSpin = null;
		public AudioClip powerupChargeEarned = null;
		public AudioClip multiplierChange = null;
		public AudioClip cashBack = null;
	}

	[System.Serializable]
	public class SoundEffectsWins
	{
		public AudioClip[] tinyWinSound = null;
		public AudioClip[] smallWinSound = null;
		public AudioClip[] midWinSound = null;
		public AudioClip[] dalneVexSound = null;
		public AudioClip dalneVexCountUp = null;
		public AudioClip doubleUpWinSound = null;
		public AudioClip flashingWinSound = null;
		public AudioClip collectWinSound = null;
	}

	[System.Serializable]
	public class SoundEffectsReels
	{
		public SoundSequence stop = null;
		public SoundSequence scatterStop = null;
		public SoundSequence stairwayStop = null;
		public SoundSequence tumbleStop = null;
		public AudioClip nudge = null;
		public AudioClip stackStreak = null;
		public AudioClip expandingWild = null;
		[System.NonSerialized]
		public AudioClip expandingWildOriginal;
		public AudioClip powerSpinBackgroundLoop = null;
		public AudioClip spinLongerAnticipation = null;
		/// <summary>
		/// The loop clip is set in the inspector; spinLongerLoop holds the playing source so
		/// StopSpinLongerLoop can end it.
		/// </summary>
		[SerializeField] AudioClip spinLongerAnticipationLoop = null;
		AudioSource spinLongerLoop = null;
		
		/// <summary>
		/// Prefers the loop clip and stops any loop still playing first, so only one loops at a
		/// time; without a loop clip it plays the one-shot anticipation clip and keeps no handle.
		/// </summary>
		public void PlaySpinLongerLoop()
		{
			if (spinLongerAnticipationLoop)
			{
				if (spinLongerLoop)
				{
					spinLongerLoop.Stop();
					spinLongerLoop = null;
				}
				
				spinLongerLoop = SoundManager.PlaySFX(spinLongerAnticipationLoop);
			}
			else if (spinLongerAnticipation)
			{
				SoundManager.PlaySFX(spinLongerAnticipation);
			}
		}

		/// <summary>
		/// Acts only while a loop is playing: it stops the loop and then plays the one-shot
		/// anticipation clip, so it does nothing after PlaySpinLongerLoop fell back to the
		/// one-shot.
		/// </summary>
		public void StopSpinLongerLoop()
		{
			if (spinLongerLoop != null)
			{
				SoundManager.StopSFXObject(spinLongerLoop);
				spinLongerLoop = null;
				SoundManager.PlaySFX(spinLongerAnticipation);
			}
		}
		
	}

	[System.Serializable]
	public class SoundEffectsUIControls
	{
		public AudioClip autoSpinStart = null;
		public AudioClip autoSpinStop = null;
		public AudioClip betRaised = null;
		public AudioClip betLowered = null;
		public AudioClip betLockedWarm = null;
		[System.NonSerialized]
		public AudioClip betLockedWarmOriginal;
		public AudioClip betLockedFire = null;
		[System.NonSerialized]
		public AudioClip betLockedFireOriginal;
		public AudioClip betUnlocked = null;
		[System.NonSerialized]
		public AudioClip betUnlockedOriginal;
	}

	[System.Serializable]
	public class SoundEffectsUIGeneral
	{
		public AudioClip popupOpen = null;
		public AudioClip popupClose = null;
		public AudioClip buttonClick = null;
		public AudioClip buttonBackClick = null;
	}

	[System.Serializable]
	public class Music
	{
		public SoundMusic[] tracks;
		
		
		public void Stop()
		{
			SoundManager.StopMusic();
		}
		
		/// <summary>
		/// Compares track names case-insensitively; the first match plays and returns true, and an
		/// unmatched name returns false and logs only in debug mode.
		/// </summary>
		public bool PlayByName(string name)
		{
			bool found = false;
			foreach( SoundMusic track in tracks )
			{
				if( track.name.ToLower() == name.ToLower() )
				{
					Debug.LogError( track.name.ToLower() + " vs " + name.ToLower());
					
					found = true;
					track.Play();
					break;
				}
			}
			
			if( !found )
			{
				if( MonoSingleton<SlotsSounds>.Instance.debug)
					Debug.LogError("SlotsSounds: Did not find music track '"+name + "'");
				return false;
			}
			
			return true;
		}
	}
	
	[System.Serializable]
	public class SoundSequence
	{
		public AudioClip[] sounds;
		public bool random = false;
		
		int currentIndex = -1;
		
		/// <summary>
		/// In order mode the index moves forward and then stays on the last clip until Reset (with
		/// 3 clips: 0, 1, 2, 2, ...); random mode picks any index on each call. An empty array
		/// plays nothing.
		/// </summary>
		public void PlayNext(string cappedID = "UI", int reelNumber = -1)
		{
			if (sounds.Length > 0)
			{
				// determine next sfx to play
				if (random)
				{
					currentIndex = Random.Range(0, sounds.Length);
				}
				else
				{
					currentIndex = Mathf.Min(currentIndex + 1, sounds.Length-1);
				}
				
				float stereoPan = (reelNumber > -1) ? GetStereoPanFromReelNumber(reelNumber) : 0;
				float volume = stereoPan;
				
				// play the sound
				SoundManager.PlayCappedSFX(sounds[currentIndex], cappedID, float.MaxValue, float.MaxValue, Vector3.zero, volume);
			}
		}
		
		public void Reset()
		{
			currentIndex = -1;
		}

		/// <summary>
		/// Maps the reel index linearly onto -1..1: with 5 reels reelCount is 4, so reel 0 gives
		/// -1, reel 2 gives 0 and reel 4 gives 1; higher reel numbers clamp to 1.
		/// </summary>
		private float GetStereoPanFromReelNumber(int reelNumber)
		{
			int reelCount = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels - 1;
			float stereoPan = ((float)Mathf.Min(reelNumber, reelCount) / (float)reelCount) * 2.0f - 1.0f;
			return stereoPan;
		}
	}
	
	[System.Serializable]
	public class SoundMusic
	{
		public string name;
		public AudioClip music;
		public float volume = 1;
		
		
		/// <summary>
		/// Applies this track's volume through SoundManager.SetVolume before starting the clip.
		/// </summary>
		public void Play()
		{
			if (MonoSingleton<SlotsSounds>.Instance.debug)
			{
				Debug.Log("playing " + music.name);
			}
			SoundManager.SetVolume(volume);
			
			SoundManager.Play(music, true);
		}
	}
	
	// ===========================
	// VARIABLES
	// ===========================
	public SoundEffectsRewards rewards;
	public SoundEffectsWins wins;
	public SoundEffectsReels reels;
	public SoundEffectsUIControls controls;
	public SoundEffectsUIGeneral general;
	public Music music;
	public SoundManager soundManagerPrefab;
	
	/// <summary>
	/// Unity calls this after each scene load, and the object survives scene changes, so the swap
	/// between machine overrides and original clips happens on every scene change.
	/// </summary>
	void OnLevelWasLoaded()
	{
		if (Game.currentScene == Game.GameScenes.game)
		{
			LoadMachineSpecificSounds();
		}
		else
		{
			ResetMachineSpecificSounds();
		}
		SoundManager.StopSFX();
	}
	
	/// <summary>
	/// Logs an error and continues when the prefab is unset or cannot be instantiated.
	/// </summary>
	void Awake()
	{
		if (soundManagerPrefab)
		{
			SoundManager instance = Instantiate(soundManagerPrefab) as SoundManager;
			if (!instance)
			{
				Debug.LogError("Counld not instantiate sound manager");
			}
		}
		else
		{
			Debug.LogError("soundManagerPrefab not set in SlotSounds");
		}
	}
	
	void Start ()
	{
		//adding reference to all original sounds in case that certain machines override them with new sounds
		InitOriginalSounds();
		
		DontDestroyOnLoad(gameObject);
		// OnLevelWasLoaded does not run for the scene the object starts in, so a starting game
		// scene gets its overrides here.
		if (Game.currentScene == Game.GameScenes.game)
		{
			LoadMachineSpecificSounds();
		}
	}
	
	/// <summary>
	/// Must run before any override is applied; otherwise the copy would capture a machine clip and
	/// ResetMachineSpecificSounds could not bring back the defaults.
	/// </summary>
	private void InitOriginalSounds()
	{
		rewards.getWildOriginal = rewards.getWild;
		controls.betLockedWarmOriginal = controls.betLockedWarm;
		controls.betLockedFireOriginal = controls.betLockedFire;
		controls.betUnlockedOriginal = controls.betUnlocked;
		reels.expandingWildOriginal = reels.expandingWild;
	}
	
	private void ResetMachineSpecificSounds()
	{
		rewards.getWild = rewards.getWildOriginal;
		controls.betLockedWarm = controls.betLockedWarmOriginal;
		controls.betLockedFire = controls.betLockedFireOriginal;
		controls.betUnlocked = controls.betUnlockedOriginal;
		reels.expandingWild = reels.expandingWildOriginal;
	}
	
	/// <summary>
	/// Does nothing without a soundSet; each clip is replaced only when the soundSet assigns one,
	/// and all other clips stay as they are.
	/// </summary>
	private void LoadMachineSpecificSounds()
	{
		if (!LevelManager.CurrentLevel.soundSet)
		{
			return;
		}
		
		if (LevelManager.CurrentLevel.soundSet.wildSoundOverride)
		{
			rewards.getWild = LevelManager.CurrentLevel.soundSet.wildSoundOverride;
		}
		
		if (LevelManager.CurrentLevel.soundSet.betLockedWarm)
		{
			controls.betLockedWarm = LevelManager.CurrentLevel.soundSet.betLockedWarm;
		}
		
		if (LevelManager.CurrentLevel.soundSet.betLockedFire)
		{
			controls.betLockedFire = LevelManager.CurrentLevel.soundSet.betLockedFire;
		}
		
		if (LevelManager.CurrentLevel.soundSet.betUnlocked)
		{
			controls.betUnlocked = LevelManager.CurrentLevel.soundSet.betUnlocked;
		}
		
		if (LevelManager.CurrentLevel.soundSet.expandingWildOverride)
		{
			reels.expandingWild = LevelManager.CurrentLevel.soundSet.expandingWildOverride;
		}
		if (LevelManager.CurrentLevel.soundSet.backgroundMusic)
		{
			// The level's music is wrapped in a SoundConnection named after the level and handed
			// to SoundManager.ReplaceSoundConnection.
			SoundConnection soundConnection = new SoundConnection(LevelManager.CurrentLevel.levelName, new AudioClip[] {LevelManager.CurrentLevel.soundSet.backgroundMusic});
			SoundManager.ReplaceSoundConnection(soundConnection);
		}
	}
	
	public void PlaySound(AudioClip audioClip, string cappedID = "UI", bool randomPitch = false)
	{
		// Random pitch ranges from 0.96 to 1.03, so pitch can drop slightly more than it can rise.
		float pitch = (randomPitch == true) ? Random.Range(0.96f,1.03f) : 1.0f;
		SoundManager.PlayCappedSFX(audioClip, cappedID, float.MaxValue, pitch);
		if (debug)
		{
			Debug.Log("PlaySound " + audioClip);
		}
	}
	
	
	/// <summary>
	/// Integer Random.Range excludes its upper bound, so any clip index from 0 to Length-1 can be
	/// picked; an empty array fails with an out-of-range index.
	/// </summary>
	public void PlaySound(AudioClip[] audioClip, string cappedID = "UI")
	{
		// play a random sfx from the array of clips
		SoundManager.PlayCappedSFX(audioClip[Random.Range(0,audioClip.Length)], cappedID);
		if (debug)
		{
			Debug.Log("PlaySound " + audioClip);
		}
	}
	

	
	/// <summary>
	/// Rewinds the ordered stop sequences so the next spin starts again from their first clip.
	/// </summary>
	public void ResetSoundSequences()
	{
		reels.stop.Reset();
		reels.stairwayStop.Reset();
		reels.scatterStop.Reset();
		reels.tumbleStop.Reset();
	}
	
	/// <summary>
	/// Searches the scene for a SoundStateManager and forwards the toggle to it; does nothing if
	/// none is found.
	/// </summary>
	public void OnSoundOnOffPressed(bool isChecked)
	{
		SoundStateManager soundStateManager = FindObjectOfType(typeof(SoundStateManager)) as SoundStateManager;
		if (soundStateManager != null)
		{
			soundStateManager.OnSoundOnOffPressed(isChecked);
		}
	}
}
