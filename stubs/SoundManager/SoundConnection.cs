// Stand-in for SoundManagerPro's SoundConnection: the songs that belong to a level.
using UnityEngine;

public class SoundConnection
{
	public string level;
	public AudioClip[] soundsToPlay;

	public SoundConnection(string level, params AudioClip[] songs)
	{
		this.level = level;
		soundsToPlay = songs;
	}
}
