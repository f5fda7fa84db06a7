// Stand-in for Unity's UnityEngine.SerializeFieldAttribute: a plain marker attribute.
using System;

namespace UnityEngine
{
	public class SerializeFieldAttribute : Attribute
	{
	}
}
