/*
 * What the game reports about the device it runs on.
 */
using UnityEngine;
using System.Globalization;

public static class DeviceProperties
{
	/// <summary>
	/// Whether the device's clock has been moved to cheat timers; not detected here.
	/// </summary>
	public static bool timeTraveler = false;

	public static string DeviceModel
	{
		get { return SystemInfo.deviceModel; }
	}

	public static string OSVersion
	{
		get { return SystemInfo.operatingSystem; }
	}

	public static string Platform
	{
		get { return Application.platform.ToString(); }
	}

	public static string LanguageCode
	{
		get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName; }
	}

	/// <summary>
	/// Not readable on current devices; empty.
	/// </summary>
	public static string MacAddress
	{
		get { return string.Empty; }
	}

	/// <summary>
	/// The advertising id; none without an ads SDK.
	/// </summary>
	public static string Idfa
	{
		get { return string.Empty; }
	}
}
