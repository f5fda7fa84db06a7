/*
 * Replaces every occurrence of one token in a UILabel's text with another, after the label is
 * enabled or re-localized. The replacement waits for the end of the frame, so it runs after the
 * rest of that frame's updates to the label. Both tokens are first looked up in a table of special
 * codes. This lets (newline), (space), (credits) and (CREDITS) become a line break, a space or the
 * currency's display name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnLocalizeReplaceStringAll : MonoBehaviour {

    [SerializeField]
    string oldValue = "(newline)", newValue = "(space)";

    Dictionary<string, string> SpecialCharacterCodes = new Dictionary<string, string>{
        { "(newline)", "\n" },
        { "(space)", " " },
    };

    /// <summary>
    /// Entries are added only if missing, so enabling the object again does not throw on duplicate
    /// keys. The currency name is read on the first enable only.
    /// </summary>
    private void AddRuntimeSpecials()
    {
        if (!SpecialCharacterCodes.ContainsKey("(credits)"))
        {
            SpecialCharacterCodes.Add("(credits)", App.StoreConfig.CurrencyTheme.MainCurrencyPrettyName);
        }
        if (!SpecialCharacterCodes.ContainsKey("(CREDITS)"))
        {
            SpecialCharacterCodes.Add("(CREDITS)", App.StoreConfig.CurrencyTheme.MainCurrencyPrettyName.ToUpper());
        }
    }

    protected UILabel LocalizedLabel
    {
        get { return GetComponent<UILabel>(); }
    }

    void OnEnable() {
        AddRuntimeSpecials();
        StartCoroutine(WaitAndReplace());
    }

    void OnLocalize(Localization loc)
    {
        StartCoroutine(WaitAndReplace());
    }

    IEnumerator WaitAndReplace()
    {
        yield return new WaitForEndOfFrame();
        DoReplace();
    }

    protected virtual void DoReplace()
    {
        string s = LocalizedLabel.text;
        s = s.Replace(TryCheckSpecial(oldValue), TryCheckSpecial(newValue));
        LocalizedLabel.text = s;
    }

    public string TryCheckSpecial(string input)
    {
        string s = string.Empty;
        if (SpecialCharacterCodes.TryGetValue(input, out s))
        {
            return s;
        }

        return input;
    }
}
