/*
 * Counts the digits in a label's text at Start. Above digitsToShrink, it limits the label to
 * maxWidth with shrink-to-fit; otherwise it turns shrinking off and restores labelSize as the
 * scale.
 */
using System;
using UnityEngine;

public class LimitIntLabelTextSize : MonoBehaviour {
	public UILabel label;
	public Vector2 labelSize = new Vector2(33.1f, 33.1f);
	public int maxWidth = 60;
	public int digitsToShrink = 3;
	
	// Use this for initialization
	void Start () {
		checkLabelDigits();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void checkLabelDigits() {
		// For example, "1,234" keeps "1234", which is four digits; that exceeds the default of
		// three, so the label shrinks.
		decimal numDigits = Convert.ToDecimal(intString(label.text));
		decimal digits = numDigits;
		int numberOfDigits = 0;
		while(digits > 0) {
			numberOfDigits++;
			digits = decimal.Truncate(digits / 10);
		}
		
		if (numberOfDigits > digitsToShrink) {
			label.lineWidth = maxWidth;
			label.shrinkToFit = true;
		}
		else {
			label.shrinkToFit = false;
			label.lineWidth = 0;
			label.gameObject.transform.localScale = new Vector3(labelSize.x, labelSize.y, 1.0f);
		
		}
	}
	
	private string intString(string text)
	{
	    String output = String.Empty;
		for (int i=0; i<text.Length; i++ ) {
			if ( Char.IsDigit(text[i]) ) {
				output += text[i];
			}
		}
		// Text with no digits yields "0", giving zero digits rather than converting an empty
		// string.
		return output != "" ? output : "0";
	}
}
