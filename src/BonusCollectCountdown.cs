/*
 * Shows a lobby panel that either says a periodic bonus can be collected or counts down until it
 * can. The bonus kind is chosen in the same order everywhere: daily treasure if the game has
 * treasures, else the bonus wheel, else timed credits. Start sets the label wording once for that
 * kind, and OnEnable refreshes at once and then lets Update refresh every twentieth frame. Each
 * refresh shows either the collect group or the countdown group, and for the countdown it also
 * writes the remaining time.
 */
using UnityEngine;
using System;

public class BonusCollectCountdown : MonoBehaviour
{
	[SerializeField] private GameObject ReturnToLobbyGroup = null;
	[SerializeField] private GameObject OOCGroup = null;
	
	[SerializeField] private UILabel timerLabel = null;
	[SerializeField] private UILabel CollectBonusLabel = null;
	[SerializeField] private UILabel CollectSoonLabel = null;

	
	private int currentFrame = 0;
	private int frameSkipper = 20;

	private bool initialized = false;

	private DateTime lastCollected
	{
		get
		{
			if (DailyTreasureManager.GameHasTreasures)
			{
				return App.Player.Properties.last_treasure;
			}
			else if (BonusWheelManager.GameHasBonusWheel)
			{
				return App.Player.Properties.last_wheel_spin;
			}
			else
			{
				return App.Player.last_daily_credits;
			}
		}
	}

	private int CollectInterval
	{
		get
		{
			if (DailyTreasureManager.GameHasTreasures)
			{
				return DailyTreasureManager.HoursUntilReset;
			}
			else if (BonusWheelManager.GameHasBonusWheel)
			{
				return BonusWheelManager.HoursUntilReset;
			}
			else
			{
				return Economy.getPeriodicIntervalSeconds();
			}
		}
	}

	void Start()
	{
		if (DailyTreasureManager.GameHasTreasures)
		{
			if (DailyTreasureManager.GameIsDailyTreasure)
			{
				CollectBonusLabel.text = Localization.Localize("collect_daily_treasure", "Collect Your Daily Treasure");
				CollectSoonLabel.text = Localization.Localize("daily_treasure_ready", "Daily Treasure Ready In:");
			}
			else
			{
				CollectBonusLabel.text = Localization.Localize("collect_bonus_treasure", "Collect Your Bonus Treasure");
				CollectSoonLabel.text = Localization.Localize("bonus_treasure_ready", "Bonus Treasure Ready In:");
			}
		}
		else if (BonusWheelManager.GameHasBonusWheel)
		{
			CollectBonusLabel.text = Localization.Localize("bonus_wheel_spin_avail", "Bonus Wheel Spin Available");
			CollectSoonLabel.text = Localization.Localize("bonus_wheel_spin_ready", "Bonus Wheel Spin Ready In:");
		}
		else
		{
			CollectBonusLabel.text = Localization.Localize("collect_bonus", "Collect Your Bonus");
			CollectSoonLabel.text = Localization.Localize("collect_bonus_in_lower", "Collect Bonus In:");
		}
	}

	/// <summary>
	/// Refreshing before setting initialized means the right group is already showing on the frame
	/// the panel appears.
	/// </summary>
	public void OnEnable()
	{
		UpdateTimer();
		initialized = true;
	}

	private void Update()
	{
		if (!initialized) return;

		// The counter ticks each frame and refreshes on the twentieth. Frames 1 to 19 do nothing;
		// frame 20 refreshes and resets the counter to 0.
		currentFrame++;

		if (currentFrame % frameSkipper == 0)
		{
			UpdateTimer();
			currentFrame = 0;
		}
	}

	private bool UserCanCollect()
	{
		if (DailyTreasureManager.GameHasTreasures)
		{
			// && binds tighter than ||. Treasure is collectible when chances and chests both
			// remain, or when the next-treasure time has already passed.
			return DailyTreasureManager.NumChancesStatic > 0 &&  DailyTreasureManager.Instance.ChestRemainingCount > 0 || DailyTreasureManager.GetTimeUntilNextTreasure().TotalSeconds < 0.0f;
		}
		else if (BonusWheelManager.GameHasBonusWheel)
		{
			return BonusWheelManager.NumberOfSpinsStatic > 0 || BonusWheelManager.GetTimeUntilNextBonusWheelSpin().TotalSeconds < 0.0f;
		}
		else
		{
			// Credits games show the collect group once the collection interval has elapsed.
			return GetTimeUntilNextBonus().TotalSeconds < 0.0f;
		}
	}

	private TimeSpan GetTimeUntilNextBonus()
	{
		if (DailyTreasureManager.GameHasTreasures)
		{
			return DailyTreasureManager.GetTimeUntilNextTreasure();
		}
		else if (BonusWheelManager.GameHasBonusWheel)
		{
			return BonusWheelManager.GetTimeUntilNextBonusWheelSpin();
		}
		else
		{
			// For credits, the end time is the last collection plus the economy interval in
			// seconds. For example, collecting at 10:00 with 3600 s gives 11:00 minus
			// DateTimeCheat.UtcNow.
			DateTime endTimeUtc = lastCollected.AddSeconds(CollectInterval);
			TimeSpan diff = endTimeUtc - DateTimeCheat.UtcNow;
			return diff;
		}
	}

	private void UpdateTimer()
	{
		if (UserCanCollect())
		{
			NGUITools.SetActive(ReturnToLobbyGroup, true);
			NGUITools.SetActive(OOCGroup, false);
		}
		else
		{
			NGUITools.SetActive(ReturnToLobbyGroup, false);
			NGUITools.SetActive(OOCGroup, true);
			TimeSpan diff = GetTimeUntilNextBonus();
			// Formats hours, then two-digit minutes and seconds. For example, 1 h 5 min 9 s is
			// written as 1:05:09.
			timerLabel.text = diff.Hours + ":" + diff.Minutes.ToString("00") + ":" + diff.Seconds.ToString("00");
		}
	}
	
}
