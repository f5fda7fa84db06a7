/*
 * On click, asks the windows manager to show the assigned window, if one is set.
 */
using UnityEngine;

public class WindowsManagerShowWindow : MonoBehaviour {
	public GameObject window;
	
	void OnClick ()
	{
		if (window != null) 
		{
			OtherWindowsManager.Instance.ShowWindow(window);
		}
	}
}
