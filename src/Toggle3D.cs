/*
 * In the editor only, each Space key press switches every object in toggleNGUILayer between layer
 * 0 and NGUILayerNumber. The in3d flag records which of the two layers was applied last.
 */
using UnityEngine;

public class Toggle3D : MonoBehaviour 
{
    bool in3d = false;

    public GameObject[] toggleNGUILayer;
    public int NGUILayerNumber = 16;

	// Use this for initialization
	public void Start () 
    {
	
	}

	// Update is called once per frame
	public void Update () 
    {
        if (Application.isEditor && Input.GetKeyDown(KeyCode.Space))
        {
            // The first press moves the objects to NGUILayerNumber, and the next press returns
            // them to layer 0.
            if (in3d == true)
            {
                in3d = false;

                foreach (GameObject childGO in toggleNGUILayer)
                    NGUITools.SetLayer(childGO, 0);
            }
            else
            {
                in3d = true;

                foreach (GameObject childGO in toggleNGUILayer)
                    NGUITools.SetLayer(childGO, NGUILayerNumber);
            }
        }
	}
}
