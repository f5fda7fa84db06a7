// Stand-in for NGUI's UILocalize: puts the localized text of its key on the label (or sprite) beside it.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;
	public string[] keyParams;

	void OnEnable()
	{
		Localize();
	}

	void OnLocalize(Localization loc)
	{
		if (enabled) Localize();
	}

	public void Localize()
	{
		UIWidget w = GetComponent<UIWidget>();
		UILabel lbl = w as UILabel;
		UISprite sp = w as UISprite;

		if (string.IsNullOrEmpty(key) && lbl != null) key = lbl.text;
		if (string.IsNullOrEmpty(key)) return;

		string val = Localization.Localize(key);
		if (keyParams != null) val = string.Format(val, keyParams);
		updateLabel(ref lbl, ref sp, val);
	}

	public void updateLabel(ref UILabel lbl, ref UISprite sp, string val)
	{
		if (lbl != null) lbl.text = val;
		else if (sp != null) sp.spriteName = val;
	}
}
