using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using EngineHost;
using Start;
using UnityEngine;
using Xunit;

// The features that open with the player's level (FeatureLocker), announced on the level up that opens them, and
// the other windows of a level up: the machine it unlocks and the level-5 gift; the bonus-machines window and the
// lobby's small offers.
public class FeatureTests : PlayerTests
{
	// A returning player one spin away from the next level, in the machine.
	static Session OneSpinFromNextLevel(int level, decimal xpNeeded, string machine = "ReelsOne")
	{
		Session session = ReturningPlayer(level, 100000, xpNeeded - 1, 4);
		EnterMachine(session, machine);
		SpinAndWait(session);
		Assert.Equal(level + 1, App.Player.level);
		Assert.True(session.Tap("LevelupPopup/Collect"));
		session.Wait(1f);
		return session;
	}

	// Runs the start as another game (--game): the economy is built from that game's init, and its statics (which
	// another game's init may leave unset) are put back as they were for the tests after.
	static void AsGame(GlobalGameNames.GameNames game, Action play)
	{
		Dictionary<FieldInfo, object> saved = SaveEconomy();
		ApplicationConfigPrefab.Game = game;
		Economy.initialized = false;
		try
		{
			play();
		}
		finally
		{
			ApplicationConfigPrefab.Game = GlobalGameNames.GameNames.SLOTS;
			RestoreEconomy(saved);
			Economy.initialized = false;
		}
	}

	[Fact]
	public void LevelEightAnnouncesTheDailyGoalsAndTheMachineItUnlocks()
	{
		// Level 7 needs 2,250 experience.
		Session session = OneSpinFromNextLevel(7, 2250);
		Assert.True(FeatureLocker.FeatureExists("DOUBLE UP"));
		Assert.False(FeatureLocker.FeatureExists("SECRET GIFT"));
		// The popup is a window of the game scene's queue (not of the lobby's, which is gone).
		Assert.Equal("DAILY GOALS", session.Label("Camera/Windows/FeaturePopUp(Clone)/Main/Title"));
		Assert.True(session.Tap("FeaturePopUp(Clone)/Close"));
		session.Wait(1f);
		Assert.Null(session.Label("FeaturePopUp(Clone)/Main/Title"));
		string machine = LevelManager.getNewlyUnlockedMachine(8);
		Assert.Equal(machine, Host.Find("NewMachineUnlockedWindow/Machine").GetComponent<UISprite>().spriteName);
		Assert.True(session.Tap("NewMachineUnlockedWindow/Close"));

		// The lobby's timeline shows what opens next: the clubs at 12.
		Assert.True(session.Tap("BackToMenu"));
		session.Wait(4f);
		Assert.True(session.Tap("FeaturesButton/Features"));
		Assert.Equal("CLUBS", session.Label("FeatureTimeLine/Items/timeline_0/Feature"));
		Assert.Equal("12", session.Label("FeatureTimeLine/Items/timeline_0/Level"));
		Assert.Null(session.Label("FeatureTimeLine/Items/timeline_1/Feature"));
		EnterMachine(session, machine);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheFifthLevelBringsItsGift()
	{
		// Level 4 needs 750 experience.
		Session session = OneSpinFromNextLevel(4, 750);
		decimal credits = App.Player.credits;
		Assert.Equal("+" + Shown(Economy.level5GiftAmount), session.Label("Level5GiftAward/Award"));
		Assert.True(session.Tap("Level5GiftAward/Collect"));
		Assert.Equal(credits + Economy.level5GiftAmount, App.Player.credits);
		Assert.Null(session.Label("Level5GiftAward/Award"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheFairyTaleAndUmbrellaGamesStartAndSpinWithoutErrors()
	{
		// FairyTale's lobby reads its tournaments' definitions (one list ends in a comma); Umbrella loads the theme of its folder.
		foreach (GlobalGameNames.GameNames game in new[] { GlobalGameNames.GameNames.FairyTale, GlobalGameNames.GameNames.Umbrella })
		{
			AsGame(game, () =>
			{
				Session session = ReturningPlayer(1, 600, 0);
				EnterMachine(session, "ReelsOne");
				SpinAndWait(session);
				Assert.Equal("", Errors());
			});
		}
	}

	[Fact]
	public void InAGameWhoseEconomyGivesTheSecretGiftItIsTeasedAndOpensOnItsLevel()
	{
		// A game whose economy sets a secret-gift level (the Romance economy: first at 5, then 10).
		AsGame(GlobalGameNames.GameNames.FairyTaleSlots, () =>
		{
			// Level 3 needs 500 experience: the level up to 4 teases the gift of level 5.
			Session session = OneSpinFromNextLevel(3, 500);
			Assert.True(FeatureLocker.FeatureExists("SECRET GIFT"));
			// Level 4 also opens a machine, whose window comes first.
			Assert.True(session.Tap("NewMachineUnlockedWindow/Close"));
			session.Wait(1f);
			Assert.Equal("5", session.Label("SecretGiftTeaser/Level"));
			Assert.True(session.Tap("SecretGiftTeaser/Close"));

			// Level 4 needs 750: level 5 opens the gift (1,000 credits, the economy's first) in place of the level-5 gift.
			session = OneSpinFromNextLevel(4, 750);
			decimal credits = App.Player.credits;
			Assert.Equal("+1,000", session.Label("SecretGiftAnimation/Credits"));
			Assert.True(session.Tap("SecretGiftAnimation/Collect"));
			Assert.Equal(credits + 1000, App.Player.credits);
			Assert.Null(session.Label("Level5GiftAward/Award"));
			// The HUD's indicator opens the window that tells of the next gift's level.
			Assert.True(session.Tap("SecretGiftIndicator"));
			Assert.Equal("10", session.Label("SecretGiftWindow/Level"));
			Assert.Equal("Reach Player Level 10\nto open your next Secret Gift!", session.Label("SecretGiftWindow/Details"));
			Assert.Equal("", Errors());
		});
	}

	[Fact]
	public void TheClubsLevelOffersToGoToTheClubs()
	{
		// Level 11 needs 6,250 experience; the popup's "go to" leaves the machine for the lobby, whose Clubs button opens them.
		Session session = OneSpinFromNextLevel(11, 6250);
		Assert.Equal("CLUBS", session.Label("FeaturePopUp(Clone)/Main/Title"));
		session.Wait(2f);
		Assert.Equal("GO TO CLUBS", session.Label("FeaturePopUp(Clone)/Options/GoTo/Label"));
		Assert.True(session.Tap("FeaturePopUp(Clone)/Options/GoTo"));
		session.Wait(6f);
		Assert.Equal(ClubsScene.Name, Application.loadedLevelName);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void InTheFiveStarMachineGoingToTheClubsWarnsFirstThatItsStarsAreLost()
	{
		Session session = OneSpinFromNextLevel(11, 6250, "FiveStar");
		session.Wait(2f);
		Assert.True(session.Tap("FeaturePopUp(Clone)/Options/GoTo"));
		Assert.Null(session.Label("FeaturePopUp(Clone)/Main/Title"));
		Assert.True(Host.Find("FeaturePopUp(Clone)/Warning").activeSelf);
		session.Wait(2f);
		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		Assert.True(session.Tap("FeaturePopUp(Clone)/Warning/Continue"));
		session.Wait(6f);
		Assert.Equal(ClubsScene.Name, Application.loadedLevelName);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void ThePeriodicBonusShowsTheBonusMachinesWindowWhichCollectsIntoTheBonusSpins()
	{
		// The periodic bonus is due (the last five hours ago) and the wheel has no spin: the lobby opens the bonus popup.
		Session session = ReturningPlayer(1, 1000, "player_last_daily_credits", HoursAgo(5), "player_last_wheel_spin", HoursAgo(1), "wheel_free_spin", 0);
		// The lobby's bonus panel collects it: its collect button runs the bonus flows, then the popup pays.
		Assert.True(session.Tap("BonusCollect/CollectGroup/CollectBonus"));
		Assert.True(session.Tap("LoginBonusPopup/Collect"));
		session.Wait(1f);
		MachineLeveling leveling = (MachineLeveling)InstantiatorManager.GetInstanceOfType("MachineLeveling", false, null);
		string first = LevelManager.Instance.levels[0].levelName;
		Assert.Equal(first, Host.Find("BonusMachines/Machines/Machine0/Sprite").GetComponent<UISprite>().spriteName);
		Assert.Equal("1", session.Label("BonusMachines/Machines/Machine0/Level"));
		Assert.Equal("+" + leveling.getExtraBonus(first), session.Label("BonusMachines/Machines/Machine0/Bonus"));
		int total = leveling.getTotalBonus();
		Assert.Equal("+" + total, session.Label("BonusMachines/Total"));
		// One machine, drawn at random, is highlighted where its entry stands.
		string highlighted = Host.Find("BonusMachines/Highlight/Logo").GetComponent<UISprite>().spriteName;
		GameObject entry = Host.Find("BonusMachines/Machines/Machine" + LevelManager.Instance.GetLevelIndex(highlighted));
		Assert.Equal(entry.transform.position, Host.Find("BonusMachines/Highlight").transform.position);

		// Its collect shows the bonus just paid, then the bonus spins: five, on the machine chosen.
		Assert.True(session.Tap("BonusMachines/Collect"));
		Assert.Null(session.Label("BonusMachines/Total"));
		Assert.Equal(Shown(total), session.Label("CreditsGainMessage/Amount"));
		Assert.Equal(1000 + total, App.Player.credits);
		session.Wait(2f);
		Assert.Null(session.Label("CreditsGainMessage/Amount"));
		Assert.True(Host.Find("BonusSpinsChooseMachine").activeSelf);
		EnterMachine(session, "ReelsOne");
		Assert.Equal("5", session.Label("BonusSpinCount/BonusSpinsLabel"));
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheFreeItemIsOfferedOnceAndTheEmailIsCheckedBeforeItIsKept()
	{
		Welcome.sessionPlays = 0;
		Session session = Session.Boot(StartTests.NewDataFolder(), 3);
		// The first lobby of a session welcomes the new player.
		Assert.Equal("Welcome!", session.Label("Welcome/Message/Text"));
		Assert.Equal(1, PlayerPrefs.GetInt("timesVisited"));
		session.Wait(5f);
		Assert.Null(session.Label("Welcome/Message/Text"));
		Assert.Equal("sprite_egg_empty", Host.Find("Offers/Eggs").GetComponent<UISprite>().spriteName);
		// Today is not Valentine's day of the gift.
		Assert.False(Host.Find("ValentinesDayPopup").activeSelf);

		Assert.True(session.Tap("FreeItemOffer/Free"));
		Assert.False(Host.Find("FreeItemOffer/Free").activeSelf);
		Assert.True(Host.Find("FreeItemOffer/Normal").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("GotFreeItemAlready"));

		Assert.True(session.Tap("EmailButton"));
		Assert.True(session.Tap("EmailCollection/Input"));
		session.Type("player@example");
		session.Key("Return");
		Assert.True(session.Tap("EmailCollection/Submit"));
		Assert.Equal("Please enter a valid e-mail address.", session.Label("EmailCollection/Error"));
		Assert.True(session.Tap("EmailCollection/Input"));
		session.Type("player@example.com");
		session.Key("Return");
		Assert.True(session.Tap("EmailCollection/Submit"));
		Assert.False(Host.Find("EmailCollection").activeSelf);
		Assert.Equal("player@example.com", App.Player.Email);

		// The game's free item shares the lobby's: it is spent.
		EnterMachine(session, "ReelsOne");
		Assert.True(Host.Find("GeneralFreeItemOffer/Normal").activeSelf);
		Assert.False(Host.Find("GeneralFreeItemOffer/Free").activeSelf);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheLobbysMapShowsThePassedLevelsAndWhereThePlayerStands()
	{
		Session session = ReturningPlayer(12, 1000, 0);
		Assert.True(session.Tap("MapButton"));
		Assert.True(Host.Find("Map/Contents/Node11/Complete").activeSelf);
		Assert.False(Host.Find("Map/Contents/Node11/Current").activeSelf);
		Assert.True(Host.Find("Map/Contents/Node12/Current").activeSelf);
		Assert.True(Host.Find("Map/Contents/Node13/Empty").activeSelf);
		Assert.Equal("13", session.Label("Map/Contents/Node13/Number"));
		// Every tenth node is an idol; level 10's is a ruby multiplier.
		Assert.False(Host.Find("Map/Contents/Node10/Complete").activeSelf);
		Assert.Equal("idol_ruby_mult_2", Host.Find("Map/Contents/Node10/Idol/Sprite").GetComponent<UISprite>().spriteName);
		Assert.Equal(Host.Find("Map/Contents/Node12").transform.position, Host.Find("Map/Contents/Character").transform.position);

		Assert.True(session.Tap("Map/Contents/Close"));
		session.Wait(1f);
		Assert.False(Host.Find("Map/Contents").activeSelf);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void InAGameWithAMapALevelUpShowsTheMapAndItsRewardPaysTheLevelsCredits()
	{
		// The FairyTale economy (the SexySlots game) flags each level's reward: level 3 raises the level credits to 125.
		AsGame(GlobalGameNames.GameNames.SexySlots, () =>
		{
			// Level 2 needs 250 experience.
			Session session = ReturningPlayer(2, 100000, 249, 4);
			EnterMachine(session, "ReelsOne");
			SpinAndWait(session);
			Assert.Equal(3, App.Player.level);
			// The map (in place of the level-up popup) with the player on level 3, and its reward.
			Assert.True(Host.Find("Map/Contents/Node3/Current").activeSelf);
			Assert.True(Host.Find("Map/Contents/Node2/Complete").activeSelf);
			Assert.Null(session.Label("LevelupPopup/LevelLabel"));
			Assert.Equal("3", session.Label("Map/Reward/Level"));
			Assert.Equal("Free Coins!", session.Label("Map/Reward/Detail"));
			session.Wait(2f);
			Assert.Equal("125", session.Label("Map/Reward/Rewards/Amount"));
			decimal credits = App.Player.credits;
			Assert.True(session.Tap("Map/Reward/Collect"));
			session.Wait(3f);
			Assert.Equal(credits + 125, App.Player.credits);
			// Collected, the reward closes and the map fades out.
			Assert.Null(session.Label("Map/Reward/Level"));
			Assert.False(Host.Find("Map/Contents").activeSelf);
			Assert.Equal("", Errors());
		});
	}
}
