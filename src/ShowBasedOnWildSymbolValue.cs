/*
 * At startup, picks which of two objects to show from the given symbol's payout table: any
 * positive payout shows ifHasValue, otherwise ifNoValue is shown. With no payout entry for the
 * symbol, this object itself is deactivated.
 */
using UnityEngine;

public class ShowBasedOnWildSymbolValue : MonoBehaviour 
{
	public GameObject ifHasValue;
	public GameObject ifNoValue;
    public string symbolName = "wi";

    // Use this for initialization
    void Start()
    {
        if (!MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.payoutData.ContainsKey(symbolName))
        {
            NGUITools.SetActive(gameObject, false);
            return;
        }

        int[] data = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.payoutData[symbolName];
		bool hasAValue = false;
		// Payouts [0, 0, 5] count as having a value; [0, 0, 0] and an empty array do not.
		for(int i = data.Length - 1; i >= 0; i--)
		{
			if(data[i] > 0)
			{
				hasAValue = true;
				break;
			}
		}
		
		if(hasAValue == true)
		{
			NGUITools.SetActive(ifHasValue, true);
			NGUITools.SetActive(ifNoValue, false);
		}
		else
		{
			NGUITools.SetActive(ifNoValue, true);
			NGUITools.SetActive(ifHasValue, false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
