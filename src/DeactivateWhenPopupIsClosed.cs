/*
 * Watches popupList each frame and deactivates this object the first time the list closes after
 * having been open.
 */
using UnityEngine;

public class DeactivateWhenPopupIsClosed : MonoBehaviour
{
	public UIPopupList popupList;

	private bool hasOpened;
	
	void Start()
	{
	}
	
	void Update()
	{
		if (!hasOpened)
		{
			if (popupList.isOpen)
			{
				hasOpened = true;
			}
		}
		else
		{
			if (!popupList.isOpen)
			{
				hasOpened = false;
				NGUITools.SetActive(this.gameObject, false);
			}
		}
	}
}
