// Stand-in for Unity's UnityEngine.RequireComponentAttribute: a plain marker attribute.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponentAttribute : Attribute
	{
		public RequireComponentAttribute(Type requiredComponent)
		{
		}
	}
}
