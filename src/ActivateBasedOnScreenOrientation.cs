/*
 * Shows one group of objects and hides the other when screen-orientation notifications arrive.
 * Start registers this component for both notification names, and each handler calls setLandscape
 * and setPortrait with opposite flags, so only the matching array is left active.
 */
using UnityEngine;

public class ActivateBasedOnScreenOrientation : MonoBehaviour {

	public GameObject[] landscape;
	public GameObject[] portrait;

	public void Start()
	{
		// add ourself as an observer
        NotificationCenter.DefaultCenter.AddObserver(this, "OnScreenOrientationLandscape");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnScreenOrientationPortrait");
	}

	public void Update()
	{

	}

	//called when the notification is posted
    public void OnScreenOrientationLandscape( Notification notification) 
	{
		print ("oh landscape-o");
		setLandscape(true);
		setPortrait(false);
    }

	public void OnScreenOrientationPortrait (Notification notification) 
	{
		setLandscape(false);
		setPortrait(true);
	}

	/// <summary>
	/// Every entry gets the same state, and an empty array does nothing.
	/// </summary>
	public void setLandscape(bool state){
		for(int j=0; j < landscape.Length; j++)
		{		
			NGUITools.SetActive(landscape[j],state);
		}
	}

	public void setPortrait(bool state){
		for(int j=0; j < portrait.Length; j++)
		{		
			NGUITools.SetActive(portrait[j],state);
		}
	}
}
