/*
 * Keeps a main label and its shadow label showing the same text through one property, and skips
 * assignments equal to the current text.
 */
using UnityEngine;


public class UILabelWithShadow : MonoBehaviour 
{
	[SerializeField] UILabel label;
	[SerializeField] UILabel labelShadow;

	string mText				= string.Empty;
	
	public string text
	{
		get
		{
			return mText;
		}
		set
		{
			if (mText != value)
			{
				mText 				= value;	
				label.text			= text;
				labelShadow.text	= text;				
			}
		}
	}
}
