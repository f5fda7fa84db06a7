// Stand-in for Unity's UnityEngine.Animation: keeps its clip and states; plays nothing, so it never
// reports playing (code that waits for an animation to end goes on at once).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		List<AnimationState> states = new List<AnimationState>();

		public bool isPlaying
		{
			get { return false; }
		}

		// Unity returns null for a name it has no clip for; with no clips loaded here, the state is made on first use.
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState state in states)
				{
					if (state.name == name)
					{
						return state;
					}
				}
				AnimationState added = new AnimationState(name);
				states.Add(added);
				return added;
			}
		}

		public bool Play()
		{
			return true;
		}

		public bool Play(string animation)
		{
			return true;
		}

		public void Rewind()
		{
			foreach (AnimationState state in states)
			{
				state.time = 0f;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}
	}
}
