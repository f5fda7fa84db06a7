/*
 * Holds one cloud's credit value and shows it. The X sprite and the value label start hidden.
 * SetValue stores and formats the amount. ShowValue later reveals the X for a zero value, or the
 * label for any other value.
 */
using UnityEngine;

public class CloudButton : MonoBehaviour {
	Stairway_GameUI stairway_GameUI;
	
	UIButtonSound buttonSound;
	public UIButton button;
	public GameObject spriteX;
	public UILabel label;
	public decimal creditValue;
	
	// Use this for initialization
	public void Start () {
		stairway_GameUI = FindObjectOfType(typeof(Stairway_GameUI)) as Stairway_GameUI;
		buttonSound = button.gameObject.GetComponent(typeof(UIButtonSound)) as UIButtonSound;
		NGUITools.SetActive(spriteX, false);			
		NGUITools.SetActive(label.gameObject, false);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public void SetValue(decimal newVal) {
		creditValue = newVal;
		label.text = FormatValueLabel(creditValue);
	}
	
	public void SetSound(AudioClip audioClip) {
	}
	
	public void ShowValue() {
		// A zero value marks a losing cloud, so it shows the X instead of an amount.
		if (creditValue == 0)
			NGUITools.SetActive(spriteX, true);			
		else
			NGUITools.SetActive(label.gameObject, true);
	}
	
	/// <summary>
	/// Without a PlayerScore instance, the value is a whole number with separators. Otherwise:
	/// under 10 gets two decimals (7.5 gives "7.50"). 10 to 999 is a whole number ("250"). 1000 to
	/// 99999 is truncated to tenths of thousands (12345 / 100 = 123.45, truncated to 123, / 10 =
	/// "12.3k"). From 100000 up it is rounded thousands (150600 gives "151k").
	/// </summary>
	public string FormatValueLabel(decimal val)
	{
		if (PlayerScore.Instance == null) return val.ToString("#,##0");
		
		if (val < 1000) 
		{
			if (val >= 10) 
			{
				return val.ToString("#,##0");
			} 
			else 
			{
				return val.ToString("#,##0.00");
			}
		} 
		else if (val >= 100000) 
		{
			return (val/1000).ToString("f0") + "k";
		} 
		else 
		{
			return (System.Math.Truncate((val/(decimal)100f))/(decimal)10f).ToString("f1") + "k";
		}
	}
}
