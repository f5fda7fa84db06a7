/*
 * Once, in Start, disables one component depending on whether the current level's machine type
 * appears in reelSets. It can optionally ask the nearest parent UITable and UIGrid to reposition
 * so the layout adjusts.
 */
using UnityEngine;

public class DisableComponentBasedOnReelSets : MonoBehaviour {
	[SerializeField]
	private MonoBehaviour componentToDisable = null;
	public SlotMachine.MachineType[] reelSets = new SlotMachine.MachineType[] { SlotMachine.MachineType.ReelsOne };

	[Tooltip("If this is checked objects will show instead of hide (if the reel matches one of the reelSets above), all else will be hidden")]
	public bool invertNormalLogic = false;

	[Tooltip("Call Reposition() function on parents (for UITable and UIGrid)")]
	public bool sendRepositionUpwards = false;

	void Start () {
		// Normal mode disables when the type is listed; inverted mode disables when it is not.
		// With the default list {ReelsOne}, a ReelsOne level loses the component in normal mode
		// but keeps it when inverted.
		if (!invertNormalLogic)
		{
			if (HideIfSatisfied())
			{
				componentToDisable.enabled = false;

				if (sendRepositionUpwards)
				{
					UITable parentTable = NGUITools.FindInParents<UITable>(gameObject);
					if (parentTable)
					{
						parentTable.Reposition();
					}
					
					UIGrid parentGrid = NGUITools.FindInParents<UIGrid>(gameObject);
					if (parentGrid)
					{
						parentGrid.Reposition(false);
					}
				}
			}
		}
		else
		if (!HideIfSatisfied())
		{
			componentToDisable.enabled = false;

			if (sendRepositionUpwards)
			{
				UITable parentTable = NGUITools.FindInParents<UITable>(gameObject);
				if (parentTable)
				{
					parentTable.Reposition();
				}
				
				UIGrid parentGrid = NGUITools.FindInParents<UIGrid>(gameObject);
				if (parentGrid)
				{
					parentGrid.Reposition(false);
				}
			}
		}
	}

	private bool HideIfSatisfied()
	{
		// Linear scan; an empty list returns false, so normal mode never disables and inverted
		// mode always does.
		for (int i = 0; i < reelSets.Length; i++)
		{
			if (LevelManager.CurrentLevel.machineType == reelSets[i])
			{
				return true;
			}
		}

		return false;
	}
}
