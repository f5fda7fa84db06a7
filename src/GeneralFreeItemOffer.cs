/*
 * Tracks whether a one-time free item was claimed, keeping the flag in PlayerPrefs under
 * GotFreeItemAlready, and shows either the free or the normal item object to match. Start loads
 * the flag, ActivatedFreeItem saves it as 1, and both then refresh the visible object.
 */
using UnityEngine;

public class GeneralFreeItemOffer : MonoBehaviour
{
    public GameObject freeItem;
    public GameObject normalItem;

    int gotFreeAlready = 1;

    // Use this for initialization
    void Start()
    {
        // A missing key reads as 0, so a fresh install shows the free item until it is claimed.
        gotFreeAlready = PlayerPrefs.GetInt("GotFreeItemAlready");

        SetFreeItemButtonState();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool isFreeOfferAvailable()
    {
        if (gotFreeAlready == 1)
        {
            Debug.Log("Free offer has been spent...");
            return false;
        }
        else
        {
            Debug.Log("Free offer available!");
            return true;
        }
    }

    public void ActivatedFreeItem()
    {
        PlayerPrefs.SetInt("GotFreeItemAlready", 1);
        gotFreeAlready = 1;
        SetFreeItemButtonState();
    }

    void SetFreeItemButtonState()
    {
        if (gotFreeAlready == 1)
        {
            NGUITools.SetActive(normalItem, true);
            NGUITools.SetActive(freeItem, false);
        }
        else
        {
            NGUITools.SetActive(freeItem, true);
            NGUITools.SetActive(normalItem, false);
        }
    }
}
