// Stand-in for Unity's UnityEngine.ScriptableObject: a plain data object; CreateInstance runs Awake and OnEnable.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type);
			foreach (string message in new string[] { "Awake", "OnEnable" })
			{
				MethodInfo m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				// An Awake or OnEnable that throws escapes here as TargetInvocationException;
				// Unity logs the exception instead.
				if (m != null)
					m.Invoke(so, null);
			}
			return so;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}
}
