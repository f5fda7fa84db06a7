using UnityEngine;

/*
 * Script that is used to instantiate a partnering object in the background window
 * of a machine.
 */
public class BackgroundForegroundInstantiatePartner : MonoBehaviour 
{
	public GameObject instantiateThis;

	private void Start()
	{
		GameObject o = NGUITools.AddChild (ActivateBackgroundBasedOnMachine.otherRoot, instantiateThis);
		o.transform.localScale = instantiateThis.transform.localScale;
	}
}
