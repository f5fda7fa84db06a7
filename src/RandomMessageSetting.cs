/*
 * A Resources asset that holds tip messages, each tagged with a lobby or gameplay set and a
 * condition. Callers ask currentSetting for a set; messages whose condition currently holds are
 * kept. One is then chosen in turn or at random, localized, and its {0} filled with a live value
 * such as VIP points, a top tournament prize or the high-roller jackpot base.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomMessageSetting : ScriptableObject 
{
	/// <summary>
	/// Flags, so ALL equals Lobby|GamePlay.
	/// </summary>
	[System.Flags]
	public enum RMSet
	{
		Lobby 		= 1,
		GamePlay 	= 2,
		ALL 		= Lobby|GamePlay,
	}
	
	public enum RMCondition
	{
		None,
		Purchaser,
		NonPurchaser,
		ClubUnlocked,
		TournamentUnlocked,
		HighRollerUnlocked,
		Custom,
	}

	[System.Serializable]
	public class RMInfo
	{
		public RMCondition condition = RMCondition.None;
		public RMSet set;
		public string localizationKey = null;
		public string featureName = null;
		public int unlockLevel = 0;
		public string displayNumberFormat = "#,##0";

		/// <summary>
		/// For Purchaser, TournamentUnlocked and HighRollerUnlocked, the localized text is a format
		/// string whose {0} gets the matching live value.
		/// </summary>
		public string GetLocalizedText()
		{
			string str = Localization.Localize(localizationKey, string.Empty);
			if (condition == RMCondition.Purchaser)
			{
				return string.Format(str, GetPurchaserToken());
			}
			else if (condition == RMCondition.TournamentUnlocked)
			{
				return string.Format(str, GetTournamentToken());
			}
			else if (condition == RMCondition.HighRollerUnlocked)
			{
				return string.Format(str, GetHighRollerToken());
			}
			return str;
		}
		
		/// <summary>
		/// Club and high-roller messages use these fixed feature names, and they take precedence
		/// over the featureName field.
		/// </summary>
		public string defaultFeatureName 
		{ 
			get 
			{
				if (condition == RMCondition.ClubUnlocked)
				{
					return "CLUBS";
				}
				else if (condition == RMCondition.HighRollerUnlocked)
				{
					return "HIGH ROLLER";
				}
				else
				{
					return string.Empty;
				}
			} 
		}
		
		/// <summary>
		/// ClubUnlocked and Custom reach the last branch: the feature must exist and be unlocked at
		/// unlockLevel. HighRollerUnlocked additionally needs a current jackpot, and an empty name
		/// always fails.
		/// </summary>
		public bool isAvailable()
		{
			if (condition == RMCondition.None)
			{
				return true;
			}
			else if (condition == RMCondition.Purchaser)
			{
				return AdsWrapper.IsPurchaser();
			}
			else if (condition == RMCondition.NonPurchaser)
			{
				return !AdsWrapper.IsPurchaser();
			}
			else if (condition == RMCondition.TournamentUnlocked)
			{
				if (BYOCTournamentManager.Instance == null 
				    || BYOCTournamentManager.Instance.getTournamentList() == null)
				{
					return false;
				}
				return BYOCTournamentManager.Instance.getTournamentList().Count > 0;
			}
			else
			{
				string featureName = string.IsNullOrEmpty(defaultFeatureName) ? this.featureName : defaultFeatureName;
				if (condition == RMCondition.HighRollerUnlocked
				    && Game.jackpot == null)
				{
					return false;
				}
				
				if (string.IsNullOrEmpty(featureName))
				{
					return false;
				}
				
				return FeatureLocker.FeatureExists(featureName) && FeatureLocker.IsFeatureUnlocked(featureName, unlockLevel);
			}
		}
		
		/// <summary>
		/// Returns the largest positive tournament prize, 0 when none is above 0, and an empty
		/// string without the tournament manager.
		/// </summary>
		private object GetTournamentToken()
		{
			decimal maxPrize = 0m;
			if (BYOCTournamentManager.Instance == null)
			{
				return string.Empty;
			}
			List<BYOCTournament> list = BYOCTournamentManager.Instance.getTournamentList();
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].prize <= maxPrize)
				{
					continue;
				}
				
				maxPrize = list[i].prize;
			}
			
			return maxPrize;
		}
		
		private object GetPurchaserToken()
		{
			VipHandler vipHandler = VipHandler.Instance;
			if (vipHandler == null)
			{
				// This means VipHandler is not initialized yet.
				// You should not add the condition "Purchaser" for the message.
				return string.Empty;
			}
			// Points still needed to finish the current VIP level.
			return vipHandler.GetTotalPointsToEarnThisLevel(-1) - vipHandler.GetPointsEarnedThisLevel(-1);
		}
		
		private string GetHighRollerToken()
		{
			return JackPots.GetJackpotFromLevelName("HighRollerJackpot").BaseValue.ToString();
		}
	}

	public List<RMInfo> listOfMessages;
	
	#region Database
	private static RandomMessageSetting _cache = null;
	public static RandomMessageSetting currentSetting
	{
		get
		{
			if (_cache != null)
			{
				return _cache;
			}
			
			// Loaded from Resources once and cached; a failed load returns null and is tried again
			// on the next access.
			_cache = (RandomMessageSetting)UnityEngine.Resources.Load(prefabPath, typeof(RandomMessageSetting));
			
			return _cache;
		}
	}
	
	private static string prefabPath
	{
		get
		{
			return "RandomMessageSetting";
		}
	}
	#endregion
	
	/// <summary>
	/// Rotation counters live on the cached asset, so all callers share them; lobby and other sets
	/// rotate separately.
	/// </summary>
	private int randomOtherSets;
	private int randomLobbySet;
	public List<RMInfo> GetListMessageInSet(RMSet set)
	{
		List<RMInfo> availableMessages = new List<RMInfo>();
		for (int i = 0; i < listOfMessages.Count; ++i)
		{
			RMInfo info = listOfMessages[i];
			// Keeps messages tagged with exactly the requested set or with ALL. Asking for ALL
			// therefore returns only ALL-tagged messages.
			if (info.set != set && info.set != RMSet.ALL)
				continue;
				
			if (info.isAvailable())
				availableMessages.Add(info);
		}
		
		return availableMessages;
	}
	
	public string GetRandomMessageInSet(RMSet set)
	{
		List<RMInfo> availableMessages = GetListMessageInSet(set);
		if (availableMessages.Count == 0)
		{
			return string.Empty;
		}
		
		if (availableMessages.Count == 1)
		{
			return availableMessages[0].GetLocalizedText();
		}
		
		// Editor and devices accepted by AllowedDevices.CompanyDevice cycle through messages
		// instead of picking at random.
		if (AllowedDevices.CompanyDevice() || Application.isEditor)
		{
			// Rotate
			if (set == RMSet.Lobby)
			{
				// Pre-increment and wrap: with 3 messages a counter at 2 becomes 3 and then wraps
				// to 0.
				randomLobbySet = (int)Mathf.Repeat(++randomLobbySet, availableMessages.Count);
				return availableMessages[randomLobbySet].GetLocalizedText();
			}
			else
			{
				randomOtherSets = (int)Mathf.Repeat(++randomOtherSets, availableMessages.Count);
				return availableMessages[randomOtherSets].GetLocalizedText();
			}
		}
		else	// Random
			return availableMessages[Random.Range(0, 100000) % availableMessages.Count].GetLocalizedText();
	}
}
