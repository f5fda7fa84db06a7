/*
 * The device's identity as the game sees it. The device id is made once and kept in PlayerPrefs,
 * so it stays the same across launches; the client version is the app's version. There is no
 * device account, advertising id or country to read, so those are empty.
 */
using System;
using UnityEngine;

public class DeviceIdPlugin
{
	public const string CLIENT_VERSION = "1.0.0";

	private const string DEVICE_ID_KEY = "device_id";

	public static string GetDeviceId()
	{
		string id = PlayerPrefs.GetString(DEVICE_ID_KEY, string.Empty);
		if (string.IsNullOrEmpty(id))
		{
			id = Guid.NewGuid().ToString();
			PlayerPrefs.SetString(DEVICE_ID_KEY, id);
			PlayerPrefs.Save();
		}
		return id;
	}

	public static string GetClientVersion()
	{
		return CLIENT_VERSION;
	}

	public static string GetEmail()
	{
		return string.Empty;
	}

	public static string GetGoogleAdId()
	{
		return string.Empty;
	}

	public static string GetCountry()
	{
		return string.Empty;
	}
}
