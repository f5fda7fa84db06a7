/*
 * Treats the label's own text as a format string and fills its placeholder with the data value for
 * key, wrapped in colorCode and NGUI's "[-]" closing tag when a color is set.
 */
using UnityEngine;
using System.Collections;

public class BindKeyAfterLocalize : MonoBehaviour 
{
	public string key = "contact_email";
	public string colorCode = "[cc99ff]";
	
	public void Start () 
	{
		StartCoroutine(SetLabel());
	}
	
	public void OnEnable()
	{	
		StartCoroutine(SetLabel());
	}
	
	public void OnLocalize()
	{
		StartCoroutine(SetLabel());
	}
	
	public IEnumerator SetLabel()
	{		
		// Waits one frame before reading the label, and leaves it as it is when no data is loaded.
		yield return null;

		var label = this.gameObject.GetComponent(typeof(UILabel)) as UILabel;
			
		if (SlotsApp.Data != null)
		{
			if (colorCode != string.Empty)
			{
				label.text = string.Format(label.text, colorCode + SlotsApp.Data.getDataForKey(key, string.Empty, string.Empty) + "[-]");
			}
			else
			{
				label.text = string.Format(label.text, SlotsApp.Data.getDataForKey(key, string.Empty, string.Empty));	
			}
		}
	}
}
