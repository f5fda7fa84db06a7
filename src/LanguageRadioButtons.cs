/*
 * Fills a grid with one radio checkbox per loaded language asset, checks the current language and
 * closes the window shortly after a pick. Each button is named after its language, so the click
 * handler can use the sender's name directly as the new language.
 */
using UnityEngine;
using System.Collections;
using Hashtable = System.Collections.Hashtable;

[AddComponentMenu("Language Selection (Radio Buttons)")]
[RequireComponent(typeof(UIGrid))]
public class LanguageRadioButtons : MonoBehaviour {

    UIGrid grid;
	public UICheckbox buttonPrefab;
	public Transform	  windowRoot;
	public UITweener closeTween;
	
    void Start() {
        grid = GetComponent<UIGrid>();
		UpdateLanguages();
	}

	void UpdateLanguages() {
		if (Localization.instance!=null && Localization.instance.languages!=null) {
			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i) {
        		TextAsset language = Localization.instance.languages[i];
            	if (language!=null) {
					// Skips null entries in the language array, so it may hold gaps.
					GameObject child = NGUITools.AddChild(gameObject, buttonPrefab.gameObject) as GameObject;
        			child.name = language.name;
            		UICheckbox checkBox = child.GetComponent<UICheckbox>();
					if (checkBox==null) {
						Debug.LogError("Could not find UICheckbox on "+NGUITools.GetHierarchy(child));
					}
            		// Sharing this transform as radio root groups every button, so that only one
            		// stays checked.
            		checkBox.radioButtonRoot = transform;
					if (language.name==Localization.instance.currentLanguage) {
						checkBox.isChecked = true;
					}
					UILabel lbl = child.GetComponentInChildren(typeof(UILabel)) as UILabel;
					if (lbl==null) {
						Debug.LogError("Could not find label on "+NGUITools.GetHierarchy(child));
					} else {
            			lbl.text = language.name;
					}
					UIEventListener.Get(child).onClick += onLanguageClicked;
				}
			}
			grid.Reposition(false);
		}
	}
    
    public void onLanguageClicked( GameObject sender ) {
		if (Localization.instance!=null) {
      		Localization.instance.currentLanguage = sender.name;
		}
		// Cancels any earlier scheduled Close, so repeated clicks or a tween close leave only one
		// pending close.
		CancelInvoke();
		Invoke("Close", 0.25f);
    }
	
	public void Close() {
		NGUITools.SetActive(windowRoot.gameObject, false);
	}
	
	public void TweenAndClose() {
		// Plays the tween in reverse, then closes 0.1 seconds after it should have finished.
		closeTween.Play(false);
		CancelInvoke();
		Invoke("Close", closeTween.duration + 0.1f);
	}
} //class LanguageRadioButtons
