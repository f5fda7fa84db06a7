/*
 * Debug information about the running game.
 */
using UnityEngine;

public static class DebugGame
{
	public static string PlatformInfo
	{
		get
		{
			return Application.platform + " / " + SystemInfo.operatingSystem + " / " + SystemInfo.deviceModel;
		}
	}
}
