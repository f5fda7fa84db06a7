// Stand-in for Unity's UnityEngine.AndroidJavaClass: there is no Java off Android; of the device's services only the local
// notifications, the Facebook plugin's Java side and the contacts picker are there (see AndroidJavaObject), the rest do nothing and return defaults.
using System;

namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		internal static readonly string[] services = { "com.pririto.plugins.LocalNotificationsPlugin", "com.pririto.plugins.FacebookPlugin", "com.pririto.plugins.contacts.ContactsPlugin" };

		internal readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}
	}
}
