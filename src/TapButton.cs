/*
 * A tap target that raises ButtonSelected on its first click only and ignores later clicks.
 * RevealValue shows the multiplier as "x" plus the value, along with the highlighted background.
 */
using UnityEngine;
using System;

public class TapButton : MonoBehaviour {

	[SerializeField]
	private UILabel valueLabel;
	[SerializeField]
	private GameObject BackImg;
	[SerializeField]
	private GameObject HighlightedBackImg;

	public event EventHandler ButtonSelected;
	
	bool wasClicked = false;

	public void RevealValue(decimal multiply) {
		valueLabel.text = "x"+multiply.ToString();
		NGUITools.SetActive(valueLabel.gameObject, true);
		NGUITools.SetActive(HighlightedBackImg, true);
	}
	
	void OnClick() {
		// The flag is set after raising, so handlers run before later clicks are blocked.
		if (!wasClicked)
		{
			RaiseButtonSelected();
			wasClicked = true;
		}
	}

	private void RaiseButtonSelected()
	{
		// Copying the delegate first keeps the null check and the call on the same subscriber
		// list.
		EventHandler handler = ButtonSelected;
		if (handler != null)
			handler(this, EventArgs.Empty);
	}
}
