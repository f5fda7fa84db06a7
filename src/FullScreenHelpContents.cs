/*
 * A marker component that lets other code find the loaded help contents; its handlers are empty.
 */
using UnityEngine;

public class FullScreenHelpContents : MonoBehaviour 
{	
	private UIViewport viewport;

    void Start()
    {
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
    }
}
