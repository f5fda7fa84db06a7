// Stand-in for Unity's UnityEngine.GUILayoutOption: a layout option that changes nothing (nothing is drawn).
using System;

namespace UnityEngine
{
	public class GUILayoutOption
	{
	}
}
