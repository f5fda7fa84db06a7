using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Changes the case of the text displayed on a UILabel
/// </summary>
public class OnLocalizeChangeTextCase : MonoBehaviour
{
	public CaseTypes changeCaseTo;
	public enum CaseTypes
	{
		Lower, Upper, Title
	}
	
	#region Private Methods

	/// <summary>
	/// The localized label
	/// </summary>
	protected UILabel LocalizedLabel { get { return GetComponent<UILabel>(); } }

	void OnEnable()
	{
		StartCoroutine(WaitAndReplace());
	}

	void OnLocalize(Localization loc)
	{
		// Just in case this is called before OnEnable is called. That can happen because
		// UIButton SetState is called on both the button state's parent and the button itself
		// but it doesn't force everything to be enabled first.
		StartCoroutine(WaitAndReplace());
	}
	
	private IEnumerator WaitAndReplace()
	{
		yield return new WaitForEndOfFrame();
		DoReplace();
	}
	
	/// <summary>
	/// Changes the case of the label's text.
	/// </summary>
	protected virtual void DoReplace()
	{	
		var str = LocalizedLabel.text;

		if(changeCaseTo == CaseTypes.Lower){
			str = str.ToLower();
		}
		else if(changeCaseTo == CaseTypes.Upper){
			str = str.ToUpper();
		}
		else if(changeCaseTo == CaseTypes.Title){

			str = ToTitleCase(str);			
		}

		LocalizedLabel.text = str;
	}

	string ToTitleCase(string stringToConvert)
	{
		if (stringToConvert.Length == 0) return stringToConvert;
		char[] chars = stringToConvert.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
			if (i == 0 || char.IsWhiteSpace(chars[i - 1])) chars[i] = char.ToUpper(chars[i]);
		return new string(chars);
	}
	#endregion
}
