/*
 * When clicked, turns on each object in activateThese and then turns off each object in
 * disableThese, using NGUITools.SetActiveSelf, which sets each object's own active flag.
 */
using UnityEngine;

public class SplashScreenSkip : MonoBehaviour 
{
    public GameObject[] activateThese, disableThese;
    public UIPanel[] fadeOutThese;

	// Use this for initialization
	public void Start () {
	
	}

    // Update is called once per frame
	public void Update () {
	
	}

    public void OnClick()
    {
        int i = 0;

        // Both arrays must be assigned. An object listed in both arrays ends up inactive because
        // the disable loop runs second.
        for (i = 0; i < activateThese.Length; i++ )
            NGUITools.SetActiveSelf(activateThese[i], true);

        for (i = 0; i < disableThese.Length; i++)
            NGUITools.SetActiveSelf(disableThese[i], false);
    }
}
