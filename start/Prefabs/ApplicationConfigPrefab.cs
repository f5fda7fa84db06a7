// The ApplicationConfig that App loads from Resources "ApplicationConfig": the default configuration
// with its server URL pointed at the game server stand-in, and the game this build is (SLOTS, or the start's --game).
using EngineHost;
using UnityEngine;

namespace Start
{
	public static class ApplicationConfigPrefab
	{
		public const string Path = "ApplicationConfig";

		public static GlobalGameNames.GameNames Game = GlobalGameNames.GameNames.SLOTS;

		public static void Register(string serverUrl)
		{
			Host.RegisterPrefab(Path, () =>
			{
				ApplicationConfig config = ScriptableObject.CreateInstance<ApplicationConfig>();
				config.serverUrl = serverUrl;
				config.game = Game;
				config.keys.Add(new SerializableKeyValuePair<string, string> { Key = "noAdsUpgrade", Value = "slots_noads" });
				config.keys.Add(new SerializableKeyValuePair<string, string> { Key = "marketUrl", Value = "market://details?id=slots" });
				config.supportEmail = "support@slots.example";
				config.recommenderUrl = "http://invite.slots.example";
				config.smsViralText = "Come and spin with me in Slots!";
				config.emailSubjectViralText = "Let's play Slots";
				config.emailBodyViralText = "I think you'll like this game:";
				return config;
			});
		}
	}
}
