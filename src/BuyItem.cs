/*
 * Store item cell that shows a price and up to four reward groups: credits, keys, eggs and
 * powerups. Clicking it raises ItemClicked. Setup stores the price and the base amounts. Each
 * amount setter scales its base by Multiplier and hides its group when the result is not positive.
 * Otherwise the setter fills the label and moves the group into the next free slot of
 * GroupPositions. Changing Multiplier re-runs all the setters from their stored bases.
 * BuyItemSaleText children forward price-load messages up to this component.
 */
using UnityEngine;

public class BuyItem : MonoBehaviour
{
	private bool priceLoaded;
	private bool salePriceLoaded;
	public UILabel priceLabel;
	public UILabel itemValueLabel;
	public string id;
	public GameObject[] disableWhenOnSale;
	public bool isFree;


	[SerializeField]
	Vector3[] GroupPositions;
	[SerializeField]
	UILabel _CreditsLabel;
	[SerializeField]
	UILabel _KeysLabel;
	[SerializeField]
	UILabel _EggsLabel;
	[SerializeField]
	UILabel _PowerupsLabel;
	[SerializeField]
	private UIButton _ButtonToLock;
	public event System.EventHandler ItemClicked;

	bool[] occupiedPositions = new bool[4];

	int _CreditsAmount, _KeysAmount, _EggsAmount, _PowerupsAmount;
	int _BaseCreditsAmount, _BaseKeysAmount, _BaseEggsAmount, _BasePowerupsAmount;

	float _Price;
	float _Multiplier = 1f;

	public float Multiplier
	{
		get { return _Multiplier; }

		set
		{
			if (_Multiplier == value) return;
			_Multiplier = value;
			RefreshMultiplier();
		}
	}

	public int CreditsAmount
	{
		get { return _CreditsAmount; }
		private set
		{
			// The unscaled value is kept so RefreshMultiplier can apply a new multiplier later.
			// The cast truncates, e.g. base 3 at multiplier 0.5 gives 1.5, shown as 1.
			_BaseCreditsAmount = value;
			var multipliedAmount = (float)value * Multiplier;
			_CreditsAmount = (int)multipliedAmount;

			if (null == _CreditsLabel)
			{
				return;
			}

			// Non-positive amounts hide the whole group, so the "#,###" format, which renders zero
			// as empty text, only ever sees positive numbers.
			if (_CreditsAmount <= 0)
			{
				NGUITools.SetActive(GetAppropriateTransform(_CreditsLabel).gameObject, false);	
			}
			else
			{
				NGUITools.SetActive(GetAppropriateTransform(_CreditsLabel).gameObject, true);
				_CreditsLabel.text = _CreditsAmount.ToString("#,###");
				// Credits always take the first slot; the later groups shift up past any earlier
				// groups that are visible.
				GetAppropriateTransform(_CreditsLabel).localPosition = GroupPositions[0];
			}
		}
	}

	public int KeysAmount
	{
		get { return _KeysAmount; }
		private set
		{
			_BaseKeysAmount = value;
			var multipliedAmount = (float)value * Multiplier;
			_KeysAmount = (int)multipliedAmount;
			if (null == _KeysLabel)
			{
				return;
			}

			if (_KeysAmount <= 0)
			{
				NGUITools.SetActive(GetAppropriateTransform(_KeysLabel).gameObject, false);
			}
			else
			{
				NGUITools.SetActive(GetAppropriateTransform(_KeysLabel).gameObject, true);
				_KeysLabel.text = _KeysAmount.ToString("#,###");
				// The slot is the number of visible groups ordered before keys, so with no credits
				// the keys group takes slot 0.
				GetAppropriateTransform(_KeysLabel).localPosition = GroupPositions[GetFirstUnoccupiedIndex(1)];
			}
		}
	}

	public int EggsAmount
	{
		get { return _EggsAmount; }
		private set
		{
			_BaseEggsAmount = value;
			var multipliedAmount = (float)value * Multiplier;
			_EggsAmount = (int)multipliedAmount;
			if (null == _EggsLabel)
			{
				return;
			}

			if (_EggsAmount <= 0)
			{
				NGUITools.SetActive(GetAppropriateTransform(_EggsLabel).gameObject, false);
			}
			else
			{
				NGUITools.SetActive(GetAppropriateTransform(_EggsLabel).gameObject, true);
				_EggsLabel.text = _EggsAmount.ToString("#,###");	
				GetAppropriateTransform(_EggsLabel).localPosition = GroupPositions[GetFirstUnoccupiedIndex(2)];
			}
		}
	}

	public int PowerupsAmount
	{
		get { return _PowerupsAmount; }
		private set
		{
			_BasePowerupsAmount = value;
			var multipliedAmount = (float)value * Multiplier;
			_PowerupsAmount = (int)multipliedAmount;
			if (null == _PowerupsLabel)
			{
				return;
			}
			if (_PowerupsAmount <= 0)
			{
				NGUITools.SetActive(GetAppropriateTransform(_PowerupsLabel).gameObject, false);
			}
			else
			{
				NGUITools.SetActive(GetAppropriateTransform(_PowerupsLabel).gameObject, true);
				_PowerupsLabel.text = _PowerupsAmount.ToString("#,###");
				GetAppropriateTransform(_PowerupsLabel).localPosition = GroupPositions[GetFirstUnoccupiedIndex(3)];
			}
		}
	}

	public float Price
	{
		get { return _Price; }
		private set
		{
			_Price = value;
			if (null == priceLabel)
			{
				return;
			}

			// A zero or negative price marks the item free and shows the localized free text
			// instead of a dollar amount.
			if (_Price <= 0)
			{
				isFree = true;
				priceLabel.text = Localization.Localize("free!", string.Empty);
			}
			else
			{
				isFree = false;
				priceLabel.text = _Price.ToString("$#,##0.00"); // dont localize the item's price
			}
		}
	}

	/// <summary>
	/// The two prices may arrive in either order. Each flag is set after its check, so only the
	/// second arrival triggers SetupPriceLabels.
	/// </summary>
	private void OnPriceLoaded()
	{
		if (salePriceLoaded)
		{
			SetupPriceLabels();
		}

		priceLoaded = true;
	}

	private void OnSalePriceLoaded()
	{
		if (priceLoaded)
		{
			SetupPriceLabels();
		}

		salePriceLoaded = true;
	}

	private void SetupPriceLabels()
	{
		if (isFree)
		{
			return;
		}	
	}

	public void SetLocked(bool locked)
	{
		if (null != _ButtonToLock)
		{
			_ButtonToLock.isEnabled = !locked;
		}
	}

	public void OnClick()
	{
		Debug.Log("clicked");
		RaiseItemClicked();
	}

	void RaiseItemClicked()
	{
		System.EventHandler handler = ItemClicked;
		if (handler != null)
		{
			handler(this, System.EventArgs.Empty);
		}
	}

	/// <summary>
	/// Amounts are set credits first, so each later setter's slot lookup already sees the earlier
	/// groups updated. This overload zeroes and hides the other three groups.
	/// </summary>
	public void Setup(float price, int amount, string id)
	{
		Price = price;
		CreditsAmount = amount;

		KeysAmount = 0;
		EggsAmount = 0;
		PowerupsAmount = 0;
		
		this.id = id;

		Repaint();
	}

	public void Setup(float price, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, string id)
	{
		Price = price;
		CreditsAmount = creditsAmt;
		KeysAmount = keysAmt;
		EggsAmount = eggsAmt;
		PowerupsAmount = powerupsAmt;

		this.id = id;

		Repaint();
	}

	/// <summary>
	/// Groups are shown, hidden and moved through the label's grandparent, so each label must sit
	/// two levels below its group object.
	/// </summary>
	Transform GetAppropriateTransform(UILabel label)
	{
		return label.gameObject.transform.parent.parent;
	}

	public void Repaint()
	{
		if (null != itemValueLabel && null == _CreditsLabel)
		{
			itemValueLabel.text = CreditsAmount.ToString("#,##0");
		}
	}

	/// <summary>
	/// Counts the positive amounts among groups ordered before defaultIndex (credits 0, keys 1,
	/// eggs 2). Example: credits 0, keys 5, eggs 3 puts keys in slot 0 and eggs in slot 1.
	/// </summary>
	int GetFirstUnoccupiedIndex(int defaultIndex)
	{
		int returnValue = 0;
		if (this.CreditsAmount > 0 && 0 < defaultIndex)
		{
			returnValue++;
		}
		if (this.KeysAmount > 0 && 1 < defaultIndex)
		{
			returnValue++;
		}
		if (this.EggsAmount > 0 && 2 < defaultIndex)
		{
			returnValue++;
		}
		if ( this.PowerupsAmount > 0 && 3 < defaultIndex)
		{
			returnValue++;
		}
		return returnValue;
	}

	void RefreshMultiplier()
	{
		// Reassigning each base through its setter applies the current multiplier and lays the
		// groups out again in order.
		CreditsAmount = _BaseCreditsAmount;
		KeysAmount = _BaseKeysAmount;
		EggsAmount = _BaseEggsAmount;
		PowerupsAmount = _BasePowerupsAmount;
	}

}

/// <summary>
/// Sits on a child object and relays price-load messages to the parent, so BuyItem's private
/// handlers run.
/// </summary>
public class BuyItemSaleText : MonoBehaviour
{
	void OnPriceLoaded()
	{
		transform.parent.SendMessage("OnPriceLoaded");
	}

	void OnSalePriceLoaded()
	{
		transform.parent.SendMessage("OnSalePriceLoaded");
	}
}
