// Stand-in for Unity's UnityEngine.AndroidJavaClass: there is no Java off Android; of the device's services only the local
// notifications are there (see AndroidJavaObject), the rest do nothing and return defaults.
using System;

namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		internal static readonly string[] services = { "com.pririto.plugins.LocalNotificationsPlugin" };

		internal readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}
	}
}
