/*
 * Bridges to a native Android loading dialog. Each call looks up the Java singleton again and
 * stores it in the shared static field. It then forwards a hide, tap-count or lock request, and
 * returns a default when the instance is null.
 */
using UnityEngine;

public class LoadingDialogPlugin
{
	private static AndroidJavaObject plugin;
	
	public static void hide()
	{
		// Off Android, the method returns before touching Java, so hiding does nothing in the
		// editor or on other platforms.
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		
		AndroidJavaClass plugin_class = new AndroidJavaClass("com.pririto.plugins.LoadingDialogPlugin");
		plugin = plugin_class.CallStatic<AndroidJavaObject>("instance");
		
		if (plugin == null)
		{
			return;
		}
		
		plugin.Call("hide");
	}
	
	public static string getTaps ()
	{
		// Returned unchanged when the native instance is null, so callers see a count of zero.
		string myTaps = "0";
		
		AndroidJavaClass plugin_class = new AndroidJavaClass("com.pririto.plugins.LoadingDialogPlugin");
		plugin = plugin_class.CallStatic<AndroidJavaObject>("instance");
		
		if (plugin == null)
		{
			return myTaps;
		}
		
		myTaps = plugin.Call<string>("getTaps");
		return myTaps;
	}
	public static bool isLocked ()
	{
		AndroidJavaClass plugin_class = new AndroidJavaClass("com.pririto.plugins.LoadingDialogPlugin");
		plugin = plugin_class.CallStatic<AndroidJavaObject>("instance");
		
		if (plugin != null)
		{
			return plugin.Call<bool>("isLocked");
		}
		return false;
	}
}
