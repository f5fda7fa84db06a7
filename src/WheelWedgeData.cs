/*
 * Configures one wheel wedge's label, sprites and colors, and stores the angles the spinning wheel
 * reads.
 */
using UnityEngine;

public class WheelWedgeData : MonoBehaviour
{
	public UILabel amountLabel;

	public UISprite wedgeSprite;

	public UISprite wedgeFrame;

	public UISprite wedgeJackpot;

	public float angle;

	public float highlightAngle;

	private string textFormat = "{0:#,##0}";

	public void SetWedge(float amount, string uniqueName, Color textColor, Color effectColor, Color wColor, Color wFrameColor, float inAngle, float inHighlightAngle, string inTextFormat = "{0:#,##0}")
	{
		// Whole amounts drop .0 from the format, so 5 with {0:0.0}x shows 5x, while 2.5 keeps
		// 2.5x.
		if (!amount.ToString().Contains(".") && inTextFormat.Contains("."))
		{
			textFormat = inTextFormat.Replace(".0", string.Empty);
		}
		else
		{
			textFormat = inTextFormat;
		}
		if (uniqueName == "Jackpot")
		{
			amountLabel.text = uniqueName;
		}
		else
		{
			amountLabel.text = string.Format(textFormat, amount);
		}
		// Any named wedge uses the jackpot sprite instead of the colored wedge and frame, and its
		// colors are not applied; a wedge named Jackpot also hides its label.
		if (!string.IsNullOrEmpty(uniqueName))
		{
			wedgeSprite.enabled = false;
			wedgeFrame.enabled = false;
			wedgeJackpot.enabled = true;
			if (uniqueName == "Jackpot")
			{
				amountLabel.enabled = false;
			}
			else
			{
				amountLabel.enabled = true;
			}
		}
		else
		{
			amountLabel.color = textColor;
			amountLabel.effectColor = effectColor;
			wedgeSprite.color = wColor;
			wedgeFrame.color = wFrameColor;
			wedgeSprite.enabled = true;
			wedgeFrame.enabled = true;
			wedgeJackpot.enabled = false;
			amountLabel.enabled = true;
		}
		angle = inAngle;
		highlightAngle = inHighlightAngle;
	}
}
