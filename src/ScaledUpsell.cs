/*
 * Shows a fixed number of store buttons for one consumable type. The buttons are created once
 * under a grid, and each time the component is enabled they are filled from StoreController,
 * optionally sorted by price. A click on any button raises PurchaseClicked and, for an independent
 * window, closes this object.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class ScaledUpsell : MonoBehaviour
{
	[SerializeField]
	private int numberOfButtonsToDisplay = 3;
	[SerializeField]
	private StoreItemButton buttonPrefab;
	[SerializeField]
	private UIGrid displayNode;
	[SerializeField]
	private Consumable consumableType;
	[SerializeField]
	private List<StoreItemButton> actualButtons = new  List<StoreItemButton>();
	[SerializeField]
	private PackagePreference upsellTargetPreference;
	[SerializeField]
	private PackageOrder OrderButtonsBy = PackageOrder.PRICE;
	[SerializeField]
	private bool isIndependentWindow;

	public event EventHandler PurchaseClicked;
	
	void OnEnable()
	{
		// The buttons are serialised, so if they were assigned in the inspector, creation is
		// skipped and they are reused.
		if(actualButtons.Count <= 0)
		{
			CreateButtons();	
		}
		else
		{
			foreach(StoreItemButton b in actualButtons){
				UIEventListener.Get(b.gameObject).onClick -= StoreItemButtonClicked;
				UIEventListener.Get(b.gameObject).onClick += StoreItemButtonClicked;
			}
		}
		
		PopulateButtons();
	}

	void CreateButtons(){
		for(int i = 0; i < numberOfButtonsToDisplay; i++){
			GameObject g = NGUITools.AddChild(displayNode.gameObject, buttonPrefab.gameObject);
			actualButtons.Add(g.GetComponent<StoreItemButton>());
			UIEventListener.Get(g).onClick += StoreItemButtonClicked;
		}
		
		// The grid is repositioned once, after all children have been added.
		displayNode.Reposition();
	}
	void PopulateButtons()
	{
		List<PurchaseModel> list = StoreController.GetDisplayPurchases(consumableType, numberOfButtonsToDisplay, upsellTargetPreference);
		if(OrderButtonsBy == PackageOrder.PRICE){
			// The sort is ascending, so prices 4.99, 0.99 and 1.99 fill the buttons as 0.99, 1.99,
			// 4.99.
			list = list.OrderBy(p => p.SalePrice).ToList();
		}
		// Both the purchase list and actualButtons need at least numberOfButtonsToDisplay entries,
		// or the indexing throws.
		for(int i = 0; i < numberOfButtonsToDisplay; i++){
			actualButtons[i].Setup(list[i]);
		}
	}

	private void StoreItemButtonClicked(GameObject sender){
		RaisePurchaseClicked();
		if(isIndependentWindow){
			NGUITools.SetActive(gameObject, false);
		}
	}

	private void RaisePurchaseClicked(){
		// The delegate is copied before the null check, so a subscriber removed between the check
		// and the call cannot leave it null.
		var handler = this.PurchaseClicked;
		if(handler != null) handler(this, EventArgs.Empty);
	}
}
