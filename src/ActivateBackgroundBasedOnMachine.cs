/*
 * Picks and activates the current level's background on Start, and gives other code a static
 * lookup for a non-background root. Start first enables a child named after the level with an _BG
 * suffix. It then either instantiates the level's custom background prefab under this object or,
 * if the level has none, activates genericBG. The otherRoot property finds the first instance
 * whose backgroundElement is unchecked and caches it in a static field.
 */
using UnityEngine;

public class ActivateBackgroundBasedOnMachine : MonoBehaviour {

    bool specialCreation = false;
    [Tooltip("The generic 'catch all background', if the specific background is not found as a child (usually its the BG + Frame which will auto-load the current level's background texture onto it)")]
    public Transform genericBG;

    [Tooltip("Used to differeniate the background from the other elements, used for the special case combinations")]
    public bool backgroundElement = true;

    static  GameObject _otherRoot;

    public static GameObject otherRoot
    {
        get
        {
            if(!_otherRoot)
            {
                // The search runs only while the cache is empty or its object was destroyed, and
                // the first non-background instance returned wins.
                ActivateBackgroundBasedOnMachine[] bgs = FindObjectsOfType<ActivateBackgroundBasedOnMachine>();
                
                foreach(ActivateBackgroundBasedOnMachine bg in bgs)
                {
                    if(!bg.backgroundElement)
                    {
                        _otherRoot = bg.gameObject;
                        break;
                    }
                }

                if(!_otherRoot)
                {
                    Debug.LogError("No other background found (needs to have backgroundElement unchecked), but something was looking for it");
                }
            }

            return _otherRoot;
        }
    }

	public void Start () {
	    

        if (transform.childCount > 1)    // don't enter this if it only has 1 child, which would be the genericBG
        {
            // For a level named Desert, the child searched for is Desert_BG; if there is no such
            // child, nothing is activated here.
            string c = LevelManager.CurrentLevel.levelName + "_BG";
            Transform t = transform.FindChild(c);
               // LOOK FOR A BACKGROUND WITH THE SPECIFIC NAME
            if (t)
            {
                NGUITools.SetActive(t.gameObject, true);
            }
        }

        if (LevelManager.CurrentLevel.customBackgroundPrefab)
        {
            // In the custom-prefab case, instances with backgroundElement unchecked get nothing,
            // and neither kind activates genericBG.
            if (backgroundElement)
            {
                // in case the prefab is not the default scale, keep the prefab's own scale.
                GameObject go = NGUITools.AddChild(gameObject, LevelManager.CurrentLevel.customBackgroundPrefab);
                go.transform.localScale = LevelManager.CurrentLevel.customBackgroundPrefab.transform.localScale;
            }
        }
        else
        {
            if (genericBG)
            {
                NGUITools.SetActive(genericBG.gameObject, true);
            }
        }



	}

}
