/*
 * The network bonus: every installed game of the network adds Economy.moreGamesAmountPerInstall
 * credits to a bonus the player can collect once per periodic interval (the last collection is
 * PlayerProperties.last_more_games_bonus). It keeps which network games are installed, tells the
 * bonus labels to refresh (refreshRatio), shows the bonus window and opens and closes the more
 * games screen (the MoreGames_Contents content of MoreGamesInstantiator).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using pririto.plugins;

public class MoreGamesBonusManager : MonoBehaviour
{
	public static Dictionary<string, bool> InstalledPackages = new Dictionary<string, bool>();
	public static Action refreshRatio;

	private static MoreGamesBonusManager _instance;

	public static MoreGamesBonusManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<MoreGamesBonusManager>();
				if (_instance == null)
				{
					GameObject go = new GameObject("MoreGamesBonusManager");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<MoreGamesBonusManager>();
				}
			}
			return _instance;
		}
	}

	private static int InstalledCount
	{
		get
		{
			RefreshInstalledPackages();
			int count = 0;
			foreach (bool installed in InstalledPackages.Values)
			{
				if (installed)
				{
					count++;
				}
			}
			return count;
		}
	}

	public static bool AllInstalled
	{
		get { return InstalledCount >= InstalledAppsPlugin.GetNetworkGames().Count; }
	}

	public static string GamesInstalledRatio
	{
		get { return InstalledCount + "/" + InstalledAppsPlugin.GetNetworkGames().Count; }
	}

	public static string BonusRatioString
	{
		get { return GetTotalBonus().ToString(Game.numberFormatInt); }
	}

	public static decimal GetTotalBonus()
	{
		return InstalledCount * (decimal)Economy.moreGamesAmountPerInstall;
	}

	/// <summary>
	/// True once a periodic interval has passed since the last collection and there is a bonus.
	/// Setting it false records a collection now; setting it true makes the bonus due again.
	/// </summary>
	public static bool CanCollect
	{
		get
		{
			if (App.Player == null || App.Player.Properties == null || GetTotalBonus() <= 0)
			{
				return false;
			}
			DateTime due = App.Player.Properties.last_more_games_bonus.AddSeconds(Economy.getPeriodicIntervalSeconds());
			return DateTime.UtcNow >= due;
		}
		set
		{
			if (value)
			{
				App.Player.Properties.ResetLastMoreGames();
			}
			else
			{
				App.Player.Properties.last_more_games_bonus = DateTime.UtcNow;
			}
			App.Player.SaveState();
		}
	}

	public static void AwardPlayer()
	{
		decimal bonus = GetTotalBonus();
		if (bonus <= 0)
		{
			return;
		}
		App.Player.AddCredits(bonus);
		App.Tracker.track(Events.MOREGAMES, "Amount", bonus);
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");
	}

	private static void RefreshInstalledPackages()
	{
		foreach (InstalledAppsPlugin.GameApp game in InstalledAppsPlugin.GetNetworkGames())
		{
			InstalledPackages[game.GetPackageName()] = InstalledAppsPlugin.IsInstalled(game.GetPackageName());
		}
	}

	/// <summary>
	/// Checks the installed games again and refreshes the bonus labels.
	/// </summary>
	public void OpportuneRefresh()
	{
		RefreshInstalledPackages();
		if (refreshRatio != null)
		{
			refreshRatio();
		}
	}

	public void ShowNetworkBonus()
	{
		if (!CanCollect)
		{
			return;
		}
		ConnectionlessPopupManager.EnableWindow<UIMoreGamesBonus>();
	}

	private static MoreGamesCreator CurrentCreator
	{
		get
		{
			MoreGamesInstantiator instantiator = MoreGamesInstantiator.Instance;
			return instantiator != null ? instantiator.moreGamesCreator : null;
		}
	}

	/// <summary>
	/// Opens the more games screen, where the player can install more games of the network.
	/// </summary>
	public void GoIncreaseBonus(bool fromBonusWindow)
	{
		MoreGamesCreator creator = CurrentCreator;
		if (creator == null)
		{
			Debug.LogWarning("MoreGamesBonusManager.GoIncreaseBonus(): no more games screen loaded");
			return;
		}
		NGUITools.SetActive(creator.gameObject, true);
	}

	public void ReturnToLobby()
	{
		MoreGamesCreator creator = CurrentCreator;
		if (creator != null)
		{
			NGUITools.SetActive(creator.gameObject, false);
		}
		OpportuneRefresh();
	}
}
