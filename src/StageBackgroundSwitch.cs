/*
 * Shows the transition effect and activates only the background set at the given index.
 */
using UnityEngine;

public class StageBackgroundSwitch : MonoSingleton<StageBackgroundSwitch> {

    public GameObject transitionEffect;
    public Transform[] backgroundSet;

    public void SwitchSet(int setIndex)
    {
        NGUITools.SetActive(transitionEffect, true);

        // An index outside the array leaves every set inactive.
        for (int i = 0; i < this.backgroundSet.Length; i++)
        {
            NGUITools.SetActive(this.backgroundSet[i].gameObject, i == setIndex ? true : false);
        }
    }

}
