/*
 * Turns its UIButton off while free spins run and back on when they end, resyncing from the slot
 * machine's next spin type whenever it is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class DisableButtonDuringFreespins : MonoBehaviour {

	private UIButton button;

	void Awake () 
	{
		button = gameObject.GetComponent<UIButton>();
		
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsStart");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsEnd");
	}

	void OnEnable()
	{
		if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.NextToken() == SlotMachine.SpinType.FREESPIN)
		{
			button.isEnabled = false;
		}
		else
		{
			button.isEnabled = true;
		}
	}

	void OnFreeSpinsStart()
	{
		button.isEnabled = false;
	}

	void OnFreeSpinsEnd()
	{
		button.isEnabled = true;
	}
}
