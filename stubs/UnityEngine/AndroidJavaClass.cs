// Stand-in for Unity's UnityEngine.AndroidJavaClass: there is no Java off Android, so calls do nothing and return defaults.
using System;

namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}
	}
}
