/*
 * Shows or hides a target object depending on whether the current level's machine type is in
 * reelSets. It runs once, at Awake, Start or OnEnable, as doWhen selects. Normally a match hides
 * the target and anything else shows it; invertNormalLogic swaps the two. After hiding, it can ask
 * the nearest parent UITable and UIGrid to reposition.
 */
#pragma warning disable 109 // new keyword hides inherited member

using UnityEngine;

public class HideBasedOnReelSets : MonoBehaviour
{
	public enum DoWhen { Awake, Start, OnEnable };

	/// <summary>
	/// Falls back to this component's own GameObject when _target is left unset.
	/// </summary>
	GameObject target { get { if (_target == null) { _target = gameObject; } return _target; } }

	public GameObject _target;

	public DoWhen doWhen = DoWhen.Start;

	public SlotMachine.MachineType[] reelSets = {SlotMachine.MachineType.ReelsOne};

	[Tooltip("If this is checked objects will show instead of hide (if the reel matches one of the reelSets above), all else will be hidden")]
	public bool invertNormalLogic;

	[Tooltip("Call Reposition() function on parents (for UITable and UIGrid)")]
	public bool sendRepositionUpwards;

	void Awake()
	{
		if (doWhen == DoWhen.Awake)
		{
			DoLogic(); 
		}
	}

	void Start()
	{
		if (doWhen == DoWhen.Start)
		{
			DoLogic();
		}
	}

	void OnEnable()
	{
		if (doWhen == DoWhen.OnEnable)
		{
			DoLogic();
		}
	}

	void DoLogic()
	{
		if (invertNormalLogic)
		{
			if (HideIfSatisfied())
			{
				NGUITools.SetActive(target, true);
			}
			else
			{
				NGUITools.SetActive(target, false);
				// Reposition runs only on the hiding path, never when the target is shown.
				SendRepositionUpwards();
			}
		}
		else
		{
			if (HideIfSatisfied())
			{
				// hide
				NGUITools.SetActive(target, false);
				SendRepositionUpwards();
			}
			else
			{
				NGUITools.SetActive(target, true);
			}
		}
	}

	public void SendRepositionUpwards()
	{
		if (!sendRepositionUpwards)
		{
			return;	
		}

		UITable table = NGUITools.FindInParents<UITable>(target);
		if(table)
		{
			table.Reposition();			
		}
		
		UIGrid grid = NGUITools.FindInParents<UIGrid>(target);
		if(grid)
		{
			grid.Reposition(false);			
		}
	}

	bool HideIfSatisfied()
	{
		if ( ContainsReelSet(LevelManager.CurrentLevel.machineType) )
		{
			return true;
		}
		return false;
	}

	public bool ContainsReelSet(SlotMachine.MachineType machine)
	{
		// An empty reelSets never matches, so the target is shown, or hidden when inverted.
		for (int i=0;i < reelSets.Length;i++)
		{
			if (machine == reelSets[i])
			{
				return true;
			}
		}
		return false;	
	}
}
