/*
 * Displays the machine's current play price in betLabel, refreshing on enable and once more in the
 * first LateUpdate. The text is either a metric-abbreviated currency string or the integer
 * formatted with Game.numberFormatInt, depending on converToMetric. An attached
 * LimitIntLabelTextSize then re-checks the digits. UpdateTotalBet is public and can be reached
 * through the singleton.
 */
using UnityEngine;

public class TotalBetLabel : MonoSingleton<TotalBetLabel> 
{
	public UILabel betLabel;
	LimitIntLabelTextSize LILT;
	private bool initialized = false;
	public bool converToMetric = true;
	
	void Awake()
	{
		LILT = gameObject.GetComponent<LimitIntLabelTextSize>();
	}
	
    void OnEnable()
    {
        UpdateTotalBet();
    }

    void LateUpdate()
    {
        // Delayed initialization, in case the singleton was not ready yet in OnEnable.
        if (!initialized)
        {
            initialized = true;
            UpdateTotalBet();
        }
    }

	public void UpdateTotalBet()
	{
		if (betLabel == null)
		{
			// this is an expected condition in the Main scene.
			Debug.LogWarning("TotalBetLabel.betLabel is null. This should be null in Main Scene");
			return;
		}

        if (converToMetric)
        {
            betLabel.text = MetricSystem.ConvertCurrencyToMetric(SlotsEngine.Instance.machine.currentPlayPrice, 3, 0, 1, 10);
        }
        else
        {
            betLabel.text = SlotsEngine.Instance.machine.currentPlayPrice.ToString(Game.numberFormatInt);
        }
			
		if (LILT != null)
		{
			LILT.checkLabelDigits();
		}
	} 
}
