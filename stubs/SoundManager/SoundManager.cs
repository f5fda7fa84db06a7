// Stand-in for SoundManagerPro's SoundManager: plays nothing audible; keeps the volume, mute, pause, crossfade and current-song state,
// the level sound connections, the last sound effect played and the effects started (heard: the volume above 0) since the
// host last took them.
using UnityEngine;
using System.Collections.Generic;

public delegate void SongCallBack();

public class SoundManager : MonoBehaviour
{
	private static SoundManager instance;

	public float volume = 1f;
	public bool musicMuted;
	public bool paused;
	public float crossDuration;
	public AudioClip currentSong;
	public AudioClip lastSFX;
	public List<AudioClip> startedSFX = new List<AudioClip>();
	public List<SoundConnection> soundConnections = new List<SoundConnection>();

	// The one in the scene (made on demand, kept across scene loads, gone with its world).
	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("SoundManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<SoundManager>();
			}
			return instance;
		}
	}

	// The newest one (the game's prefab) takes over from one made on demand, keeping its settings.
	private void Awake()
	{
		if (instance != null && instance != this)
		{
			volume = instance.volume;
			musicMuted = instance.musicMuted;
			paused = instance.paused;
			startedSFX = instance.startedSFX;
			Destroy(instance.gameObject);
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public static void Play(AudioClip song, bool loop = false, SongCallBack runOnEndFunction = null)
	{
		Instance.currentSong = song;
	}

	public static void PlayConnection(string levelName)
	{
		int index = SoundConnectionsContainsThisLevel(levelName);
		if (index < 0)
		{
			return;
		}
		AudioClip[] songs = Instance.soundConnections[index].soundsToPlay;
		Instance.currentSong = songs != null && songs.Length > 0 ? songs[0] : null;
	}

	// Index of the connection for that level, or -1.
	public static int SoundConnectionsContainsThisLevel(string levelName)
	{
		return Instance.soundConnections.FindIndex(c => c.level == levelName);
	}

	public static void ReplaceSoundConnection(SoundConnection connection)
	{
		int index = SoundConnectionsContainsThisLevel(connection.level);
		if (index < 0)
		{
			Instance.soundConnections.Add(connection);
		}
		else
		{
			Instance.soundConnections[index] = connection;
		}
	}

	public static AudioClip GetCurrentSong()
	{
		return Instance.currentSong;
	}

	public static void StopMusic()
	{
		Instance.currentSong = null;
	}

	public static void StopMusicImmediately()
	{
		Instance.currentSong = null;
	}

	public static void SetCrossDuration(float duration)
	{
		Instance.crossDuration = duration;
	}

	public static void MuteMusic(bool mute)
	{
		Instance.musicMuted = mute;
	}

	public static void SetVolume(float volume)
	{
		Instance.volume = volume;
	}

	public static void Pause()
	{
		Instance.paused = true;
	}

	public static void UnPause()
	{
		Instance.paused = false;
	}

	// Sound effects play nothing: no AudioSource is returned. The ducking setting is the game's own
	// SoundDuckingSetting (src/SoundEnums.cs), which this assembly cannot name.
	public static AudioSource PlaySFX(AudioClip clip, bool looping = false, float delay = 0f, float volume = float.MaxValue, float pitch = float.MaxValue, Vector3 location = default(Vector3), SongCallBack runOnEndFunction = null, System.Enum duckingSetting = null, float duckVolume = 0f, float duckPitch = 1f)
	{
		if (clip != null)
		{
			Instance.lastSFX = clip;
			if (Instance.volume > 0f)
			{
				Instance.startedSFX.Add(clip);
			}
		}
		return null;
	}

	public static AudioSource PlayCappedSFX(AudioClip clip, string cappedID = null, float volume = float.MaxValue, float pitch = float.MaxValue, Vector3 location = default(Vector3), float delay = 0f)
	{
		return PlaySFX(clip);
	}

	public static AudioSource PlaySFXLoop(GameObject target, AudioClip clip, bool tillDestroy = true, float volume = float.MaxValue, float pitch = float.MaxValue, float maxDuration = 0f)
	{
		return null;
	}

	public static void StopSFX()
	{
	}

	public static void StopSFXObject(AudioSource source)
	{
	}
}
