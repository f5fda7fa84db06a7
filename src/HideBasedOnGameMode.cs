/*
 * Once at Start, deactivates this object when the current level's machine type meets any enabled
 * flag. Each hideIf flag hides on its own type, and each hideIfNot flag hides on every other type.
 */
using UnityEngine;

public class HideBasedOnGameMode : MonoBehaviour 
{
	/// <summary>
	/// These attributes only draw inspector notes above hideIfReelsOne and do not change behavior;
	/// ReelsOne is the only type without a matching Not flag.
	/// </summary>
	[Header("try HideBasedOnReelSets instead")]
	[Space(30)]
	[Header("Use of this script is NOT RECOMMENDED")]
	[Space(10)]

	public bool hideIfReelsOne = false;
	/// <summary>
	/// On by default, so the object hides on Tumble machines unless this is cleared.
	/// </summary>
	public bool hideIfTumbler = true;
	public bool hideIfNotTumbler = false;
	public bool hideIfStacked = false;
	public bool hideIfNotStacked = false;
	public bool hideIfBlazingReels = false;
	public bool hideIfNotBlazingReels = false;
	public bool hideIfFiveStar = false;
	public bool hideIfNotFiveStar = false;
	public bool hideIfKnight = false;
	public bool hideIfNotKnight = false;
	public bool hideIfPyramid = false;
	public bool hideIfNotPyramid = false;
	public bool hideIfStarburst = false;
	public bool hideIfNotStarburst = false;

	//------------------------------------

	void Start()
	{
		// The checks are independent, not else-chained. Setting both hideIfFiveStar and
		// hideIfNotFiveStar hides the object on every machine type, and two hideIfNot flags for
		// different types also hide it everywhere.
		if (hideIfReelsOne && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.ReelsOne)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfTumbler && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Tumble)
		{
			NGUITools.SetActive(gameObject, false);
		}
		// Hides on every machine type except Tumble.
		if (hideIfNotTumbler && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Tumble)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfStacked && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Stacked)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfNotStacked && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Stacked)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfBlazingReels && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.BlazingSevens)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfNotBlazingReels && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.BlazingSevens)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfFiveStar && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.FiveStar)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfNotFiveStar && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.FiveStar)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfKnight && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Knight)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfNotKnight && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Knight)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfPyramid && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Pyramid)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfNotPyramid && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Pyramid)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfStarburst && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Starburst)
		{
			NGUITools.SetActive(gameObject, false);
		}
		if (hideIfNotStarburst && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Starburst)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}

	//------------------------------------
}
