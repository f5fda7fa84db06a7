// Stand-in for Unity's UnityEngine.HideInInspectorAttribute: a plain marker attribute.
using System;

namespace UnityEngine
{
	public class HideInInspectorAttribute : Attribute
	{
	}
}
