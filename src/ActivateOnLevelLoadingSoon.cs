/*
 * Registers in Start for OnLevelLoadingSoon and activates the assigned object when that
 * notification fires.
 */
using UnityEngine;

public class ActivateOnLevelLoadingSoon : MonoBehaviour
{
	public Transform activate;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
    }

    void OnLevelLoadingSoon()
    {
		if(activate)
			NGUITools.SetActive(activate.gameObject, true);
    }
}
