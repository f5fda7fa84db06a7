/*
 * Turns the listed NGUI panels on one per second, starting one second after Start, and lets
 * callers switch them all off or on together. Setting the opt-out flag skips all of this and
 * disables the component.
 */
using UnityEngine;
using System.Collections;

public class PanelRenderManager : MonoSingleton<PanelRenderManager> {

	public bool dontUseThisFeature = false;
	
	public UIPanel[] targetPanels;
	
	// Use this for initialization
	void Start () {
		if(!dontUseThisFeature)
			StartCoroutine(StepRenderPanels());
		else
			enabled = false;			
	}
	
	public IEnumerator StepRenderPanels()
	{
		yield return new WaitForSeconds(1.0f);
        // Null slots are skipped with no wait, so panels [A, null, B] are turned on at one and two
        // seconds.
        for (int i = 0; i < targetPanels.Length; i++)
		{
            if (targetPanels[i] != null)
			{
                targetPanels[i].enabled = true;
				yield return new WaitForSeconds(1.0f);
			}
		}
	}

	public void HidePanels()
	{
		if(!dontUseThisFeature)
		{
			switchPanels(false);
			
			Debug.Log ("HidePanels complete");
		}
	}
	
	public void ShowPanels()
	{
		if(!dontUseThisFeature)
		{
			switchPanels(true);
		
			Debug.Log ("ShowPanels complete");
		}
			
	}
	
	private void switchPanels(bool flag)
	{
		for(int i = 0; i < targetPanels.Length;i++)
		{
            if (targetPanels[i] != null)
			{
                targetPanels[i].enabled = flag;				
			}
		}
	}
}
