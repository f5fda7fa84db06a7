/*
 * Fills a purchase panel with three spin packs read from SpinWheelPurchaseHandler.SpecialPurchases
 * and sends clicks to SpinWheelPurchaseHandler.Purchase. Entry 3 of that list is bought through
 * the jackpot wedge button. That button hides on click and reappears when the static
 * onPurchaseFail action runs.
 */
using System;
using UnityEngine;

public class BonusWheelBuyWindow : MonoBehaviour {
	public BonusWheelWindow bonusWheelWindow;
	public UILabel[] spins = new UILabel[3];
	public UILabel[] price = new UILabel[3];
	public UnityEngine.GameObject buy2ndWedgeButton;
	string[] packId = new string[3];
	/// <summary>
	/// Starts as an empty lambda, so invoking it with no window alive does nothing; each window
	/// subscribes in Awake and unsubscribes in OnDestroy.
	/// </summary>
	public static Action onPurchaseFail = () => {};

	void Awake(){
		onPurchaseFail += wedgePurchaseFailed;
	}

	void OnDestroy(){
		onPurchaseFail -= wedgePurchaseFailed;
	}
	
	// Use this for initialization
	void Start () {
		Initialize();
	}
	
	void Initialize(){
		// The spins and price arrays need the same three indices as packId. For example, an entry
		// whose price is "4.99" shows "$4.99".
		for (int i = 0 ; i < packId.Length ; i++){
			var spin = SpinWheelPurchaseHandler.SpecialPurchases()[i];
			packId[i] = spin["id"];
			price[i].text = "$" + spin["price"];
			spins[i].text = spin["chances"] + " " + Localization.Localize("spins", "");
		}
	}
	
	void MakePurchase(string id){
		SpinWheelPurchaseHandler.Purchase(id);
	}
	
	void PurchasePack1(){
		MakePurchase(packId[0]);
	}

	void PurchasePack2(){
		MakePurchase(packId[1]);
	}

	void PurchasePack3(){
		MakePurchase(packId[2]);
	}
	
	// BUY JP WEDGE
	void JackpotWedgePurchase(){
		// The button is hidden before the purchase starts; wedgePurchaseFailed is the only shown
		// code that shows it again.
		buy2ndWedgeButton.SetActive(false);
		MakePurchase(SpinWheelPurchaseHandler.SpecialPurchases()[3]["id"].ToString());
	}

	void wedgePurchaseFailed( )
	{
		buy2ndWedgeButton.SetActive( true );
	}

}
