using UnityEngine;

public partial class Age3SlotMachine : SlotMachine 
{
	protected short[] stopWeightsLow;

	protected short[] stopWeightsMid;
		
	protected short[] stopWeightsHigh;
	
	protected short[] stopWeightsBonus;
	
	/// <summary>
	/// Weight lists, one per reel set, indexed by a combined stop code. SetSlotResults walks the
	/// list for currentReelData so that one draw picks all the decoded stops.
	/// </summary>
	protected short[][] stopWeights;
	
	protected int weightsTotal;	
	protected string floatingSymbol = "04";
}
