/*
 * The game's configuration: its identity (which game and umbrella game this build is, its names
 * and resource folder), the game server's URL, the texts and links used when sharing, the support
 * addresses and the named keys of the services it uses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ApplicationConfig : ScriptableObject
{
	public enum BonusCollectType
	{
		BonusWheel,
		Login
	}

	[Serializable]
	public class AppInfo
	{
		public string appName = "Slots";
	}

	public GlobalGameNames.GameNames game = GlobalGameNames.GameNames.SLOTS;
	public UmbrellaGames.GameNames umbrellaGame = UmbrellaGames.GameNames.SLOTS;
	public string gameName = "Slots";
	public string gamePathName = "Slots";
	public string ResourcesDataPath = "Slots";

	[Tooltip("Base URL of the game server, without a trailing slash; empty means no server")]
	public string serverUrl = string.Empty;

	public BonusCollectType bonusCollectType = BonusCollectType.BonusWheel;
	public AppInfo Free_Android = new AppInfo();

	public string recommenderUrl = string.Empty;
	public string facebookRecommenderUrl = string.Empty;
	public string facebookViralImage = string.Empty;
	public string facebook_app_id = string.Empty;
	public string amplitudeApiKey = string.Empty;
	public string emailSubjectViralText = string.Empty;
	public string emailBodyViralText = string.Empty;
	public string smsViralText = string.Empty;
	public string twitterViralText = string.Empty;

	public string supportEmail = string.Empty;
	[Tooltip("Support address for players who have made a purchase")]
	public string purchaserSupportEmail = string.Empty;

	public List<SerializableKeyValuePair<string, string>> keys = new List<SerializableKeyValuePair<string, string>>();

	public string GetServerURL()
	{
		return serverUrl;
	}

	public string GetSupportEmail(int totalPurchase)
	{
		return totalPurchase > 0 && !string.IsNullOrEmpty(purchaserSupportEmail) ? purchaserSupportEmail : supportEmail;
	}

	/// <summary>
	/// The value of the named key, or an empty string when it is not configured.
	/// </summary>
	public string Key(string name)
	{
		foreach (SerializableKeyValuePair<string, string> pair in keys)
		{
			if (pair.Key == name)
			{
				return pair.Value;
			}
		}
		return string.Empty;
	}
}
