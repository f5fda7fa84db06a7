/*
 * A notification posted through NotificationCenter: its name, the component that posted it
 * (or null) and an optional table of data.
 */
using UnityEngine;
using System.Collections;

public class Notification
{
	public Component sender;
	public string name;
	public Hashtable data;

	public Notification(Component aSender, string aName)
	{
		sender = aSender;
		name = aName;
		data = null;
	}

	public Notification(Component aSender, string aName, Hashtable aData)
	{
		sender = aSender;
		name = aName;
		data = aData;
	}
}
