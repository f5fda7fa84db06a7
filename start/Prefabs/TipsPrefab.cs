// The tips that RandomMessage loads from Resources "RandomMessageSetting": each message's localization key (the texts
// are in src/Resources/Localization), the set it shows in (lobby, game or both) and the condition it needs.
using EngineHost;
using UnityEngine;

namespace Start
{
	public static class TipsPrefab
	{
		public static void Register()
		{
			Host.RegisterPrefab("RandomMessageSetting", Build);
		}

		static Object Build()
		{
			RandomMessageSetting setting = ScriptableObject.CreateInstance<RandomMessageSetting>();
			setting.listOfMessages = new System.Collections.Generic.List<RandomMessageSetting.RMInfo>
			{
				Tip("tip_lobby_machines", RandomMessageSetting.RMSet.Lobby, RandomMessageSetting.RMCondition.None),
				Tip("tip_lobby_bonus", RandomMessageSetting.RMSet.Lobby, RandomMessageSetting.RMCondition.None),
				Tip("tip_game_bet", RandomMessageSetting.RMSet.GamePlay, RandomMessageSetting.RMCondition.None),
				Tip("tip_store", RandomMessageSetting.RMSet.ALL, RandomMessageSetting.RMCondition.NonPurchaser),
				Tip("tip_vip_points", RandomMessageSetting.RMSet.ALL, RandomMessageSetting.RMCondition.Purchaser),
				Tip("tip_tournament_prize", RandomMessageSetting.RMSet.ALL, RandomMessageSetting.RMCondition.TournamentUnlocked),
			};
			return setting;
		}

		static RandomMessageSetting.RMInfo Tip(string key, RandomMessageSetting.RMSet set, RandomMessageSetting.RMCondition condition)
		{
			RandomMessageSetting.RMInfo info = new RandomMessageSetting.RMInfo();
			info.localizationKey = key;
			info.set = set;
			info.condition = condition;
			return info;
		}
	}
}
