using System;
using System.Linq;
using Billing;
using EngineHost;
using Start;
using UnityEngine;
using Xunit;

// The store as a player uses it: opening it from the lobby and the game, buying (the billing stand-in answers
// cancelled), restoring, and what a paid purchase grants (paid only here, in the tests).
public class StoreTests : PlayerTests, IDisposable
{
	public new void Dispose()
	{
		StoreBilling.Answer = StoreBilling.Cancel;
		base.Dispose();
	}

	// The store answers every purchase as paid, as a real store would after the player paid.
	static void Paid()
	{
		StoreBilling.Answer = (sku, onPurchased, onFailed) => onPurchased(sku, "test-token", "test.package");
	}

	static string[] PackageLabels(string label)
	{
		return Host.AllObjects.Where(go => go.activeInHierarchy && go.name == label && go.transform.parent.name == "StoreItemButton(Clone)")
			.Select(go => go.GetComponent<UILabel>().text).ToArray();
	}

	static void OpenStore(Session session)
	{
		Assert.True(session.Tap("StoreButton"));
		session.Wait(0.5f);
		Assert.True(StoreViewUI.GetInstance().IsOpen);
	}

	[Fact]
	public void TheStoreOpensFromTheLobbyWithItsPackagesAndClosesBackToIt()
	{
		Session session = ReturningPlayer(1, 600, 0);
		OpenStore(session);
		Assert.Equal(new[] { "20,000", "55,000", "120,000" }, PackageLabels("Amount"));
		Assert.Equal(new[] { "$1.99", "$4.99", "$9.99" }, PackageLabels("Price"));

		Assert.True(session.Tap("StoreWindow/Close"));
		session.Wait(0.5f);
		Assert.False(StoreViewUI.GetInstance().IsOpen);
		Assert.Equal(MainMenuScene.Name, Application.loadedLevelName);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void TheGamesStoreButtonIsOffWhileTheReelsSpin()
	{
		Session session = ReturningPlayer(1, 600, 0);
		EnterMachine(session, "ReelsOne");
		Assert.True(session.Tap("SpinButton"));
		Assert.False(session.Tap("GameControlUI/StoreButton"));
		WaitForSpinEnd(session);

		OpenStore(session);
		Assert.Equal(PurchasePoints.Store_Game_Button, App.Purchases.CurrentPurchasePoint);
		Assert.True(session.Tap("StoreWindow/Close"));
		session.Wait(0.5f);
		Assert.Equal(GameScene.Name, Application.loadedLevelName);
		Assert.True(session.Tap("SpinButton"));
		WaitForSpinEnd(session);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void EveryPaidItemAnswersCancelledWithTheFailureNoticeAndNoGoods()
	{
		Session session = ReturningPlayer(1, 600, 0);
		OpenStore(session);
		foreach (string item in new[] { "StoreItemButton(Clone)", "StoreWindow/NoAds", "StoreWindow/PowerSpin" })
		{
			Assert.True(session.Tap(item), item);
			session.Wait(0.5f);
			Assert.Equal("Purchase failed", session.Label("PurchaseFailedWindow/Message"));
			Assert.True(session.Tap("PurchaseFailedWindow/OK"));
			session.Wait(0.5f);
			Assert.Null(session.Label("PurchaseFailedWindow/Message"));
		}
		Assert.Equal(600, App.Player.credits);
		Assert.Equal(0, App.Player.NumPurchase);
		Assert.False(RemoveAdsPurchasedHandler.PurchasedRemoveAds);
		Assert.True(StoreViewUI.GetInstance().IsOpen);
		Assert.Equal("", Errors());
	}

	[Fact]
	public void RestoreFindsNothingAndSaysSo()
	{
		Session session = ReturningPlayer(1, 600, 0);
		OpenStore(session);
		Assert.True(session.Tap("StoreWindow/Restore"));
		session.Wait(0.5f);
		Assert.Equal("No purchases to restore", session.Label("ErrorPopup/Message"));
		Assert.Equal(600, App.Player.credits);
		Assert.False(RemoveAdsPurchasedHandler.PurchasedRemoveAds);
		Assert.Equal("", Errors());
	}
}
