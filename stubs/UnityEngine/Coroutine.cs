// Stand-in for Unity's UnityEngine.Coroutine: a running coroutine, stepped by the engine stand-in's frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingOn;
		internal Coroutine parent;
		internal int resumeFrame;
		internal float resumeTime;

		internal Coroutine()
		{
		}
	}
}
