// Stand-in for Unity's UnityEngine.AndroidJavaObject: there is no Java off Android, so calls do nothing and return defaults;
// the device services the platform stand-in has (AndroidJavaClass.services) hand back an instance whose calls are recorded
// and logged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// Each call on a service instance: the method name, then its arguments as text.
		internal static readonly List<string[]> calls = new List<string[]>();

		internal string service;

		public void Call(string methodName, params object[] args)
		{
			if (service == null)
				return;
			List<string> call = new List<string> { methodName };
			foreach (object arg in args)
				call.Add(arg == null ? null : Convert.ToString(arg, System.Globalization.CultureInfo.InvariantCulture));
			calls.Add(call.ToArray());
			Debug.Log("[device] " + service + "." + methodName + "(" + string.Join(", ", call.GetRange(1, call.Count - 1)) + ")");
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return default(ReturnType);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			AndroidJavaClass type = this as AndroidJavaClass;
			if (type != null && methodName == "instance" && typeof(ReturnType) == typeof(AndroidJavaObject) && Array.IndexOf(AndroidJavaClass.services, type.className) >= 0)
				return (ReturnType)(object)new AndroidJavaObject { service = type.className };
			return default(ReturnType);
		}
	}
}
