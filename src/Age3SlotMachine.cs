using UnityEngine;

public class Age3SlotMachine : SlotMachine 
{
	protected short[] stopWeightsLow;

	protected short[] stopWeightsMid;
		
	protected short[] stopWeightsHigh;
	
	protected short[] stopWeightsBonus;
	
	protected short[][] stopWeights;
	
	protected int weightsTotal;	
	protected string floatingSymbol = "04";
}
