// Stand-in for Unity's UnityEngine.AudioClip: a silent clip.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
