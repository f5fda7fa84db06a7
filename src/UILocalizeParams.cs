/*
 * On enable, formats the localized text for Key with Params into the UILabel on the same object,
 * and logs an error if there is no label.
 */
using UnityEngine;


public class UILocalizeParams : MonoBehaviour {	
	public string Key;
	public string[] Params;
	
	void OnEnable () {
		refreshLabel();
	}
	
	public void refreshLabel(){
		UILabel my_label = ((UILabel)this.gameObject.GetComponent(typeof(UILabel)));
		
		if(my_label != null){
			my_label.text = string.Format(Localization.Localize(Key), Params);
		}
		else{
			Debug.LogError("UILABEL IS NEEDED", this.gameObject);
		}
		
	}
}
