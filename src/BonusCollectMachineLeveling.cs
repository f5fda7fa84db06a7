/*
 * Switches a bonus-collect panel between its collect group and its countdown group, based on the
 * sign of CalculateTime, then recalculates the bonus; this runs on enable and when data becomes
 * ready.
 */
using UnityEngine;



/////////////////////////////////////////////////////////////////////////////////////////////////

public class BonusCollectMachineLeveling : BonusCollect
{

	// Use this for initialization
	void OnEnable()
	{
		SetUpState();
	}

	protected void OnDataReady()
	{
		SetUpState();
	}

	public void SetUpState()
	{
		if (CalculateTime() > 0)
		{
			state = COLLECT_STATE;
			NGUITools.SetActive(CollectGroup, true);
			NGUITools.SetActive(TimeGroup, false);
		}
		else
		{
			state = TIMER_STATE;
			countdownTimerLabel.SetTime(CalculateTime());
			NGUITools.SetActive(CollectGroup, false);
			NGUITools.SetActive(TimeGroup, true);
		}
		CalculateBonus(false);
	}
}
