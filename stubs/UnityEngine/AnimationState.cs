// Stand-in for Unity's UnityEngine.AnimationState: keeps the name, speed and time of one clip of an Animation.
using System;

namespace UnityEngine
{
	public class AnimationState : TrackedReference
	{
		public string name;
		public float speed = 1f;
		public float time;

		public AnimationState(string name)
		{
			this.name = name;
		}
	}
}
