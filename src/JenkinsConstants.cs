/*
 * Holds static build settings for Android packaging: the SDK path, the plugin jar folder, the
 * signing keystore location, its alias and passwords, an output folder and a build creator tag,
 * all as writable statics rather than constants.
 */
using UnityEngine;

public class JenkinsConstants {
	public static string ANDROID_SDK_PATH = "/Users/Shared/Jenkins/android-sdk/sdk";
	public static string JARS_DIR = @"Plugins/Android";
	public static string KEYSTORE_PATH = "/Users/Shared/Jenkins/Dropbox/mobile/APK/androidbt.keystore";
	public static string KEYSTORE_ALIAS = "androidbt";
	public static string KEYSTORE_PASS = "KEYSTORE_PASSWORD_PLACEHOLDER"; 
	public static string ALIAS_PASS = "ALIAS_PASSWORD_PLACEHOLDER";
	public static string DROPBOX_FOLDER = "/Users/Shared/Jenkins/Dropbox/mobile/APK/Unity";
	public static string BUILD_CREATOR = "jenkins2";
}
