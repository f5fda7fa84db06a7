/*
 * The company's test devices. Init gets the ids of the devices allowed the debug tools;
 * CompanyDevice tells whether this device is one of them, and AllowedId is then its id.
 */
using System.Collections.Generic;

public static class AllowedDevices
{
	private static List<string> allowedIds = new List<string>();

	public static string AllowedId = string.Empty;

	public static void Init(List<string> ids)
	{
		allowedIds = ids != null ? new List<string>(ids) : new List<string>();
		string deviceId = DeviceIdPlugin.GetDeviceId();
		AllowedId = allowedIds.Contains(deviceId) ? deviceId : string.Empty;
	}

	public static bool CompanyDevice()
	{
		return !string.IsNullOrEmpty(AllowedId);
	}
}
