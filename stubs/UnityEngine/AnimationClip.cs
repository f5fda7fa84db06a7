// Stand-in for Unity's UnityEngine.AnimationClip: a clip of a set length; holds no curves.
using System;

namespace UnityEngine
{
	public class AnimationClip : Motion
	{
		public float length;
	}
}
