/*
 * Popup object that, each time it is enabled, launches the machine set by Setup and then
 * deactivates itself.
 */
using UnityEngine;

public class ShowSceneTrigger : MonoBehaviour {
	[SerializeField]
	private string machineName;

	void OnEnable()
	{
		ShowMachine();
		NGUITools.SetActive(this.gameObject, false);
	}

	public void Setup(string machineName) {
		this.machineName = machineName;
	}

	//unlock and show the machine
	void ShowMachine()
	{
		MachineStateManager.Instance.LaunchLevel(machineName);
	}
}
