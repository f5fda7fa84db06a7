/*
 * Fills a level-up reward window. Init computes the reward, doubled while the double level-up
 * special is active. It then shows each assigned optional group that its Economy flag enables, and
 * schedules the coin stack animation unless an avalanche, max bet or ruby group is showing.
 * InitMapReward always schedules the stacks and takes its reward from the player's credits or the
 * level bonus. Methods that touch the coin stack manager log a warning and return when it is
 * unassigned.
 */
using UnityEngine;

public class LevelUpRewardCluster : MonoBehaviour
{	
	public GeneralCoinStackManager coinStackManager;
	
	public CountUpLabel rewardCountUpLabel;
	public UILabel freeCurrencyLabel;

	public GameObject avalancheGroup;
	public CountUpLabel avalancheRewardLabel;

	public GameObject maxBetGroup;
	public CountUpLabel maxBetRewardLabel;

	public GameObject rubyGroup;
	public CountUpLabel rubyWorthLabel;
	public UILabel rubyPreviousWorthLabel;

	public GameObject bonusCollectGroup;
	public CountUpLabel bounsCollectRewardLabel;

	public GameObject regularCoinGroup;
	
	public float coinstackDelay = 0.5f;
	
	private string previousRubyWorth = "30";

	/// <summary>
	/// Init resets this to true; the avalanche, max bet and ruby groups clear it when shown, which
	/// skips the coin stack.
	/// </summary>
	private bool showCoinStacks = true;
	private bool showRegularCoinGroup;

	[HideInInspector]
	public decimal currentReward;

	public bool IsShowingCoinStacks
	{
		get
		{
			return showCoinStacks;
		}
	}

	public void Init()
	{

		// For example, a level bonus of 1000 becomes 2000 while the special is active.
		int m = SpecialsManager.IsActive(SpecialsManager.double_levelup_reward) ? 2 : 1;
		currentReward = Economy.levelCreditBonus * m;

		showCoinStacks = true;

		freeCurrencyLabel.text = "Free " + App.StoreConfig.CurrencyTheme.MainCurrencyPrettyName + "!";
		// When a regular coin group exists, SetActiveRegularCoinGroup fills the label instead.
		if (regularCoinGroup == null)
		{
			rewardCountUpLabel.SetText(currentReward, 0);
		}

		if (avalancheGroup != null)
		{
			SetActiveAvalanche(Economy.incLevelCreditAvalanche);
		}

		if (maxBetGroup != null)
		{
			SetActiveMaxBet(Economy.incMaxBet && Economy.mustDisplayMaxBetIncrease);
		}
		
		if (rubyGroup != null)
		{
			SetActiveRubyWorth(Economy.incRubyPerSymbol);
		}

		if (bonusCollectGroup != null)
		{
			SetActiveBonusCollect(Economy.incPeriodicBonus);
		}

		if (showCoinStacks)
		{
			// Cancelling first keeps a repeated Init from queuing two stack animations.
			CancelInvoke();
			Invoke("PlayCoinStack", coinstackDelay);
		}
	}

	public void InitMapReward()
	{
		CancelInvoke();
		Invoke("PlayCoinStack", coinstackDelay);
		// The int cast drops any fraction of the credits and throws OverflowException beyond int
		// range.
		currentReward = Economy.doubleCredits ? (int)App.Player.credits : Economy.levelCreditBonus;
		rewardCountUpLabel.SetText(currentReward, 0);
	}

	private void PlayCoinStack()
	{
		if (coinStackManager == null)
		{
			Debug.LogWarning("LevelUpRewardCluster.InitMapReward():PlayCoinStack()::coinStackManager is null. Please check if this is intentional as not all levelup windows have coinstacks");
			return;
		}
		NGUITools.SetActive(coinStackManager.gameObject, true);
		coinStackManager.PlayDefaultStackAnimation();
	}

	public void SetActiveCoinStackManager(bool isActive)
	{
		if (coinStackManager == null)
		{
			Debug.LogWarning("coinStackManager is null. Please check if this is intentional as not all levelup windows have coinstacks");
			return;
		}
		NGUITools.SetActive(coinStackManager.gameObject, isActive);
	}

	public void CashOutStacks()
	{
		if (coinStackManager == null)
		{
			Debug.LogWarning("coinStackManager is null. Please check if this is intentional as not all levelup windows have coinstacks.");
			return;
		}
		coinStackManager.CashOutStacks();
	}

	void SetActiveRegularCoinGroup(bool isActive)
	{
		if (regularCoinGroup == null)
		{
			return;
		}

		NGUITools.SetActive(regularCoinGroup, isActive);
		if (isActive)
		{
			rewardCountUpLabel.SetText(currentReward, 0);
		}
	}

	void SetActiveAvalanche(bool isActive)
	{
		// The regular group is shown exactly when the avalanche group is hidden.
		SetActiveRegularCoinGroup(!isActive);

		NGUITools.SetActive(avalancheGroup, isActive);
		if (isActive)
		{
			showCoinStacks = false;
			avalancheRewardLabel.SetText(currentReward, 0);
		}
	}

	void SetActiveMaxBet(bool isActive)
	{
		NGUITools.SetActive(maxBetGroup, isActive);
		if (isActive)
		{
			showCoinStacks = false;
			// Shows the last entry of the bet list times the machine's lineLevelSelection; for
			// example, 500 with 20 gives 10000.
			maxBetRewardLabel.SetText(Economy.getBet(Economy.getBetCount() - 1) * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.lineLevelSelection);
		}
	}

	void SetActiveRubyWorth(bool isActive)
	{
		NGUITools.SetActive(rubyGroup, isActive);
		if (isActive)
		{
			showCoinStacks = false;
			rubyWorthLabel.SetText(Economy.maxRubyPerSymbol);
			rubyPreviousWorthLabel.text = Economy.lastMaxRubyPerSymbol.ToString(Game.numberFormatInt);
		}
	}

	void SetActiveBonusCollect(bool isActive)
	{
		NGUITools.SetActive(bonusCollectGroup, isActive);
		// Unlike the other groups, this one leaves the coin stacks enabled.
		if (isActive)
		{
			bounsCollectRewardLabel.SetText(Economy.periodicCreditBonus);
		}
	}
}
