// Stand-in for Unity's UnityEngine.ExecuteInEditModeAttribute: a plain marker attribute.
using System;

namespace UnityEngine
{
	public class ExecuteInEditModeAttribute : Attribute
	{
	}
}
