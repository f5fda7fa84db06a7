/*
 * Shows exactly one tab window at a time, starting with the first; TabSelected hides every tab
 * before activating the chosen index.
 */
using UnityEngine;

public class TabWindowManager : MonoBehaviour {

    [SerializeField]
    GameObject[] tabWindows;

	// Use this for initialization
	void Start () {
        TabSelected(0);
	}
	
	public void TabSelected(int index)
    {
        foreach(GameObject tab in tabWindows)
        {
            NGUITools.SetActive(tab, false);
        }

        NGUITools.SetActive(tabWindows[index], true);
    }
}
