/*
 * The multiplier wheel offered after a feature win (bound through MultiplierWheelManager): shows the
 * feature's name and win; Buy purchases a spin (MultiplierWheelPurchaseHandler). When the purchase
 * succeeds (HandlePurchased) the wheel stops on one of its multipliers and the bound feature gets
 * {"multiplier", "newreward"}; Close hands the window back to the feature.
 */
using System.Collections;
using UnityEngine;

public class MultiplierWheelWindow : ConnectionlessPopupSingleton<MultiplierWheelWindow>
{
	public UILabel featureNameLabel;
	public UILabel featureWinLabel;
	public UILabel amountLabel;
	public UILabel resultLabel;
	public GameObject buyButton;
	public string storePackageID;
	public int[] multipliers = new int[] { 2, 3, 4, 5, 10 };

	public static void HandlePurchased(float salePrice)
	{
		if (Instance != null && Instance.gameObject.activeInHierarchy)
		{
			Instance.Spin();
		}
	}

	public static void HandlePurchaseFailed()
	{
		if (Instance != null && Instance.buyButton != null)
		{
			NGUITools.SetActive(Instance.buyButton, true);
		}
	}

	private void OnEnable()
	{
		featureNameLabel.text = MultiplierWheelManager.GetBoundFeatureName();
		featureWinLabel.text = MultiplierWheelManager.GetBoundFeatureWin();
		amountLabel.text = MultiplierWheelManager.GetBoundFeatureInitialAmount().ToString(Game.numberFormatInt);
		if (resultLabel != null)
		{
			NGUITools.SetActive(resultLabel.gameObject, false);
		}
		if (buyButton != null)
		{
			NGUITools.SetActive(buyButton, true);
		}
	}

	public void OnBuyPressed()
	{
		if (buyButton != null)
		{
			NGUITools.SetActive(buyButton, false);
		}
		MultiplierWheelPurchaseHandler.Instance.Purchase(storePackageID);
	}

	public void OnClosePressed()
	{
		NGUITools.SetActive(gameObject, false);
		MultiplierWheelManager.BoundFeatureHandleMultiplierClosed();
	}

	private void Spin()
	{
		decimal multiplier = multipliers[Random.Range(0, multipliers.Length)];
		decimal newReward = MultiplierWheelManager.GetBoundFeatureInitialAmount() * multiplier;

		Hashtable data = new Hashtable();
		data["multiplier"] = multiplier;
		data["newreward"] = newReward;
		MultiplierWheelManager.BoundFeatureHandleMultiplierSpun(data);

		amountLabel.text = newReward.ToString(Game.numberFormatInt);
		if (resultLabel != null)
		{
			resultLabel.text = "x" + multiplier;
			NGUITools.SetActive(resultLabel.gameObject, true);
		}
	}
}
