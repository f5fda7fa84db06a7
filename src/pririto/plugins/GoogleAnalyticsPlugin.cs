/*
 * Reads install data from an Android Java plugin reached through its static instance method.
 * GetLoadingTime asks the plugin only until a value is stored under first_time_load, then returns
 * the stored string, with "1" used when the plugin gives none. UtmSource pulls the utm_source
 * value out of the URL-encoded Play Store referrer.
 */
using System;
using UnityEngine;

namespace pririto.plugins {

  public class GoogleAnalyticsPlugin {
    const string classWithSignature = "com.pririto.plugins.GoogleAnalyticsPlugin";
    const string first_time_load = "first_time_load";

    public GoogleAnalyticsPlugin() {}

    public static string GetLoadingTime() {
      if (PlayerPrefs.HasKey (first_time_load)) {
         return PlayerPrefs.GetString (first_time_load);
      }

      AndroidJavaClass jc = new AndroidJavaClass (classWithSignature);
      var plugin = jc.CallStatic<AndroidJavaObject>("instance");
      string s = plugin.Call<string>("getLoadingTime");
      if (string.IsNullOrEmpty (s))
        s = "1";
      PlayerPrefs.SetString (first_time_load, s);
      return s;
    }

    public static string UtmSource {
      get {
        try {
      AndroidJavaClass jc = new AndroidJavaClass (classWithSignature);
      var plugin = jc.CallStatic<AndroidJavaObject>("instance");
      string referrer = plugin.Call<string>("getPlayStoreURL");
          if (string.IsNullOrEmpty (referrer) || !referrer.Contains ("utm_source%3D")) {
            return string.Empty;
          }

          string separator = "utm_source%3D";
          // For "x%3Dutm_source%3Dgoogle%26y", start points at "g" and the next "%" is six
          // characters later, so "google" is returned; if no "%" follows, IndexOf gives -1 and the
          // result is empty.
          int start = referrer.IndexOf (separator) + separator.Length;
          if (referrer.IndexOf ("%", start) < start) {
            return string.Empty;
          }
          int end = referrer.IndexOf ("%", start) - start;
          return referrer.Substring (start, end);
        } catch (Exception e) {
          Debug.LogError (e.StackTrace);
        }
        return string.Empty;
      }
    }
  }
}
