/*
 * On enable, finds the first GameNames entry matching the current game and applies the key,
 * default text and parameters at that same index to this object's UILocalize, then localizes it;
 * the other arrays must be at least as long as GameNames.
 */
using UnityEngine;
using System;

public class UILocalizeBasedOnGame : MonoBehaviour {
    public GlobalGameNames.GameNames[] GameNames;
    public string[] keys;
    public string[] defaultText;
    public string[] keyParams;
    
    void OnEnable(){
        for (int i = 0; i < GameNames.Length; i++) {
            if (GameNames[i] == SlotsApp.getGame()){
				// An empty key stops the search and leaves the label as it was.
				if(string.IsNullOrEmpty(keys[i])) {
					break;
				}
				// Each keyParams entry splits on '|', so "a|b" becomes two parameters; an empty
				// keyParams array means no parameters.
				string[] p = (keyParams == null || keyParams.Length == 0 ? null : (keyParams[i].Contains("|") ? keyParams[i].Split(new char[] {'|'}) : new string[] {keyParams[i]} ));
                UILocalize uiLocalize = GetComponent<UILocalize>();
                if (!string.IsNullOrEmpty(defaultText[i])) {
                    updateDefaultString(uiLocalize, defaultText[i], p);
                }
                uiLocalize.key = keys[i];
                uiLocalize.keyParams = p;
                
                uiLocalize.Localize();
				break;
            }
        }
    }
    
    private void updateDefaultString(UILocalize instance, string defaultString, string[] stringParams) {
        var widget = GetComponent<UIWidget>();
        var labelInstance = widget as UILabel;
        var spriteInstance = widget as UISprite;

        if (stringParams != null) {
            defaultString = string.Format(defaultString, stringParams);
        }
        instance.updateLabel(ref labelInstance, ref spriteInstance, defaultString);
    }
}
