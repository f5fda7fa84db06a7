/*
 * Writes one slot-machine value, chosen by machineVariable, into the UILabel on the same object.
 * Values are read live from the SlotsEngine singleton's current machine on Start, on spin start
 * and end notifications if those were enabled in Awake, and on every re-enable after the first.
 * The two Atlantis values come from the machine cast to AtlantisSlotMachine.
 */
using UnityEngine;

public class SetLabelToMachineVariable : MonoBehaviour
{
	public enum MachineVariables
	{
		LastWin,
		FreeSpinsRemaining,
		FreeSpinsTotalCredits,
		CreditWinningsMult,
		AtlantisTotalFreespinBonusSymbols,
		AtlantisTotalFreespinPayout,
		FreeSpinsGained}

	public MachineVariables machineVariable;

	UILabel label;

	/// <summary>
	/// Cache for the cast below. If the machine is not an AtlantisSlotMachine, the cast yields null
	/// and nothing is cached, so the cast is retried on the next read.
	/// </summary>
	AtlantisSlotMachine _atlantisMachine;
	AtlantisSlotMachine atlantisMachine{
		get{
			if(_atlantisMachine == null)
			{
				_atlantisMachine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as AtlantisSlotMachine;
			}
			return _atlantisMachine;
		}
	}

    [Header("When to refresh:")]

	public bool refreshOnSpinStarted = true;

	public bool refreshOnSpinEnded = true;
	
	public bool refreshOnEnable = true;

	private bool firstEnable = true;

	void Awake()
	{
		label = GetComponent<UILabel>();
		// These flags are read only here, so changing them after Awake does not add or remove
		// observers.
		if(refreshOnSpinStarted)
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		}
		if(refreshOnSpinEnded)
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		}
	}

	void Start()
	{
		UpdateLabel();
	}

	void OnEnable()
	{
		// On first activation OnEnable runs before Start, so that call is skipped and Start does
		// the initial refresh instead.
		if(!firstEnable && refreshOnEnable)
		{
			UpdateLabel();
		}
		firstEnable = false;
	}

	void UpdateLabel()
	{
		switch(machineVariable)
		{
			case MachineVariables.LastWin:
				label.text = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.lastWin.ToString (Game.numberFormatInt);
				break;
			
			case MachineVariables.FreeSpinsRemaining:
				label.text = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.GetTokenCount (SlotMachine.SpinType.FREESPIN).ToString ();
				break;
			
			case MachineVariables.FreeSpinsGained:
				label.text = "+" + MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.freespinsGained.ToString ();
				break;
			
			case MachineVariables.FreeSpinsTotalCredits:
				label.text = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.totalFreespinPayout.ToString(Game.numberFormatInt);
				break;

			case MachineVariables.CreditWinningsMult:
				label.text = "X" + MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.creditWinningsMult.ToString();
				break;

			case MachineVariables.AtlantisTotalFreespinBonusSymbols:
				label.text = atlantisMachine.totalFreespinBonusSymbols.ToString();
				break;

			case MachineVariables.AtlantisTotalFreespinPayout:
				label.text = atlantisMachine.totalFreespinPayout.ToString();
				break;

		}
	}

	void OnSpinStarted(Notification notification)
	{
		UpdateLabel();
	}

	void OnSpinEnded(Notification notification)
	{
		UpdateLabel();
	}
}
