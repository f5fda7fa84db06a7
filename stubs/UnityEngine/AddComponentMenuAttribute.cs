// Stand-in for Unity's UnityEngine.AddComponentMenuAttribute: a plain marker attribute.
using System;

namespace UnityEngine
{
	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName)
		{
		}
	}
}
