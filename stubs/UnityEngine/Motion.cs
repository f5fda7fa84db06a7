// Stand-in for Unity's UnityEngine.Motion: base of animation clips.
using System;

namespace UnityEngine
{
	public class Motion : Object
	{
	}
}
