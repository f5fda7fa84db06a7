using UnityEngine;

public class GooglePlusOnePlugin
{
  static AndroidJavaObject plugin;

	public GooglePlusOnePlugin () { }

  public static void Show(string plusUrl) {
    #if UNITY_ANDROID
    if (Application.platform != RuntimePlatform.Android) return;
    AndroidJavaClass jc = new AndroidJavaClass("com.pririto.plugins.GooglePlusOnePlugin");
    plugin = jc.CallStatic<AndroidJavaObject>("instance");

    if (plugin == null) {
      RatingsFlow.Instance.CanceledGooglePlusOne("Plugin Not Found");
      return;
    }

    plugin.Call("show", plusUrl);
    Debug.LogWarning("Finished showing plus one");
    Debug.LogWarning("*************************");
    #endif
  }
}
