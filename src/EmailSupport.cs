/*
 * Opens the device mail client with a support email. The subject, the body and a block holding
 * device ID, platform, model, client version and support ID are URL-escaped into a mailto link.
 * The address is chosen from the player's total purchases.
 */
using UnityEngine;

public class EmailSupport
{
	public static void OpenEmail(string subjectDetail, string body)
	{
		// On this one device model the method returns without opening anything.
		if(SystemInfo.deviceModel == "Amazon Kindle Fire")
		{
			return;
		}
		string subject = WWW.EscapeURL("[" + App.Config.Free_Android.appName + "] " + subjectDetail);
		string body2 = WWW.EscapeURL(body);
		// Three pre-encoded CRLF pairs that separate the body from the device block.
		string enter = "%0D%0A%0D%0A%0D%0A";
		string uid = WWW.EscapeURL("===DO NOT DELETE THIS INFORMATION===\nDevice ID: " + DeviceIdPlugin.GetDeviceId());
		string deviceInfo = WWW.EscapeURL(" Platform: " + SystemInfo.operatingSystem + " Model: " + SystemInfo.deviceModel);
		string version = WWW.EscapeURL("\n Version:" + DeviceIdPlugin.GetClientVersion());
		string userId = WWW.EscapeURL("\nSupport ID: " + App.Player.support);
		
		// TotalPurchase is truncated to int before the address is chosen.
		string emailURL = "mailto:" + App.Config.GetSupportEmail((int)(App.Player.TotalPurchase)) + "?subject=" + subject + "&body=" + body2 + enter + uid + deviceInfo + version + userId + enter; // Parameters are escaped, as they are part of an URL.
		
		// EscapeURL turns spaces into '+', which mail clients show literally in mailto links.
		// Literal pluses were already escaped as %2B, so only spaces become %20.
		emailURL = emailURL.Replace("+", "%20");
		Debug.Log ("emailURL: " + emailURL);
		Application.OpenURL(emailURL);
	}
}
