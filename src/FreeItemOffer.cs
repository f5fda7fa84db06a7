/*
 * Records in PlayerPrefs whether the one-time free item has been used, and shows either the free
 * or the normal item object to match.
 */
using UnityEngine;

public class FreeItemOffer : MonoBehaviour {
	
	public GameObject freeItem;
	public GameObject normalItem;
	
	private int gotFreeAlready = 1;
	
	// Use this for initialization
	public void Start () {
		// A missing key reads as 0, so the offer stays available until ActivatedFreeItem stores 1.
		// The field's initial value of 1 is overwritten here.
		gotFreeAlready = PlayerPrefs.GetInt("GotFreeItemAlready");
		SetFreeItemButtonState();
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public void ActivatedFreeItem()
	{
		PlayerPrefs.SetInt("GotFreeItemAlready", 1);
		gotFreeAlready = 1;
	
		SetFreeItemButtonState();
	}
	
	public bool isFreeOfferAvailable()
	{
		// Only the value 1 counts as spent; any other stored value means the offer is available.
		if (gotFreeAlready == 1)
		{
			print("Free offer has been spent...");
			return false;
		}
		else
		{
			print("Free offer available!");
			return true;
		}
	}
	
	public void SetFreeItemButtonState()
	{
		if(gotFreeAlready == 1)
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
