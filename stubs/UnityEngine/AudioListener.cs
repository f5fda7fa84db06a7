// Stand-in for Unity's UnityEngine.AudioListener: keeps the global volume; hears nothing.
using System;

namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
