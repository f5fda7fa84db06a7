/*
 * Each time the object is enabled, it waits until the end of that frame and then fills its display
 * slots from SymbolTransitionInfo.GetSymbolInfoPairs. The four arrays are parallel and indexed by
 * slot, and the loop is bounded by symbols.Length, so the other three arrays must be at least that
 * long. Slots that have an entry show its text, and they also show its sprite unless the entry is
 * additionalInfo. Slots without an entry are hidden completely.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SymbolTransitionUI : MonoBehaviour 
{
    public UISprite[] symbols = new UISprite[0];
    public UILabel[] infoLabels = new UILabel[0];
    public GameObject[] symbolGroup = new GameObject[0];
    public GameObject[] labelGroup = new GameObject[0];

    void OnEnable()
    {
        StartCoroutine(SetSprites());
    }

    IEnumerator SetSprites()
    {
        yield return new WaitForEndOfFrame();

        List<SymbolTransitionInfo.SymbolInfoPair> reelInfo = SymbolTransitionInfo.GetSymbolInfoPairs();

        for (int i = 0; i < symbols.Length; ++i)
        {
            // For example, with three slots and two entries, slot 2 has both its symbol group and
            // its label group turned off.
            if (i < reelInfo.Count)
            {
                // The additionalInfo entry has text only, so its symbol group is hidden while its
                // label stays visible.
                if (reelInfo[i].symbolName != "additionalInfo")
                {
                    NGUITools.SetActive(symbolGroup[i], true);
                    symbols[i].spriteName = reelInfo[i].symbolName;
                }
                else
                {
                    NGUITools.SetActive(symbolGroup[i], false);
                }

                NGUITools.SetActive(labelGroup[i], true);
                infoLabels[i].text = reelInfo[i].localizationText;
            }
            else
            {
                NGUITools.SetActive(symbolGroup[i], false);
                NGUITools.SetActive(labelGroup[i], false);
            }
        }
    }
}
