/*
 * Subscribes one click handler to the event listener of each tab checkbox when the panel starts.
 */
using UnityEngine;

public class TabsPanel : MonoBehaviour
{
	public UICheckbox[] tabsButtons;

	public void Start()
	{
		for (int i = 0; i < this.tabsButtons.Length; i++)
		{
			UIEventListener.Get(this.tabsButtons[i].gameObject).onClick += new UIEventListener.VoidDelegate(this.OnTabButtonClicked);
		}
	}

	private void OnTabButtonClicked(GameObject sender)
	{
	}
}
