using EventHandler = System.EventHandler;
using UnityEngine;

/// <summary>
/// Represents a single box in the  Press Luck game.
/// </summary>
public class PressLuckBox: MonoBehaviour
{
	[SerializeField] private UILabel NumberLabel;	// rewards amount of credits
	[SerializeField] private GameObject GoldenItem;	// cool awesome hidden item
	[SerializeField] private GameObject MoneyItem;	// coin on the bottom of box
	[SerializeField] private GameObject SelectedHighlight;	// the highlight around the button
	[SerializeField] private GameObject RevealedBack;
	[SerializeField] private GameObject AwesomeFlashWin;	// flashing present
	[SerializeField] private GameObject AwesomeSuperFlashWin;	// flashing present
	[SerializeField] private GameObject HiddenItemInsteadOfZero;
	
	[HideInInspector] public int Value = -1; // which type of item are we?

	public event EventHandler ButtonSelected;
	private bool wasClicked = false;
	
	public void revealGoldenItem()
	{
		GoldenItem.SetActive(true);
	}
	
	/// <summary>
	/// Sets the Highlight to visible or not
	/// </summary>
	/// <param name="selected">true if UI element is visible, false if hidden.</param>
	public void SetSelected(bool selected)
	{
		SelectedHighlight.SetActive(selected);
	}
	
	/// <summary>
	/// overrides the item to be golden amount, no value shown!
	/// </summary>
	public void SetValue(string val, bool showGoldenItem) {
		NGUITools.SetActive(NumberLabel.gameObject, !showGoldenItem);
		if(null != HiddenItemInsteadOfZero) {
			NGUITools.SetActive(HiddenItemInsteadOfZero, showGoldenItem);
		}
		NumberLabel.text = val;
		NGUITools.SetActive(GoldenItem, false);
	}
	
	public void ShowValue(bool show) {
		NGUITools.SetActive(NumberLabel.gameObject, show);
	}
	
	public void DoAwesomeFlashWin() {
		NGUITools.SetActive(AwesomeFlashWin, true);
	}
	
	public void DoAwesomeSuperFlashWin() {
		NGUITools.SetActive(AwesomeSuperFlashWin, true);
		NGUITools.SetActive(HiddenItemInsteadOfZero, false);
	}
	
	public void ShowGoldenAwesome() {
		NGUITools.SetActive(GoldenItem, true);
		NGUITools.SetActive(RevealedBack, true);
		DoAwesomeSuperFlashWin();
	}
	
	public void ShowMoney(bool selected)
	{
		NGUITools.SetActive(RevealedBack, selected);
		NGUITools.SetActive(MoneyItem, selected);
	} // ShowMoney
	
	public void Reset()
	{
		NGUITools.SetActive(GoldenItem, false);
		NGUITools.SetActive(AwesomeFlashWin, false);
		NGUITools.SetActive(AwesomeSuperFlashWin, false);
		NGUITools.SetActive(SelectedHighlight, false);
		NGUITools.SetActive(RevealedBack, false);
		NGUITools.SetActive(MoneyItem, false);
		NGUITools.SetActive(NumberLabel.gameObject, true);
	}
	
	// When the player clicks the box, raise the ButtonSelected event to the
	// press luck game requesting to reveal this box
	private void OnClick()
	{
		if(!wasClicked) {
			RaiseButtonSelected();
			wasClicked = true;
		}
	} // OnClick
	
	
	private void RaiseButtonSelected()
	{
		EventHandler handler = ButtonSelected;
		if (handler != null)
		{
			handler(this, System.EventArgs.Empty);		
		}
	} // RaiseButtonSelected
} // class PressLuckBox
