/*
 * Fills a progress slider one step for each spin on which the multiplier stays the same, and when
 * it changes, fills the bar completely. After the tween, it raises the shown multiplier, resets
 * the bar or shows the max label, and flashes a glow every eighth spin.
 */
using UnityEngine;

public class WealthGodUI : MonoBehaviour
{
	public UILabel							multiplierLabel;
	public SmoothUISlider					progressSlider;
	public Transform						levelUpGlow;
	public GameObject						maxLabel;

	WealthGodSlotMachine					wealthGodMachine;

	decimal									cachedtMult = 2;
	float									increment;
	float									progressTotal = 5;
	int										effectIncrement;
	int										effectIntervals = 8;
	
	void Awake()
	{
		Initialize();
	}

	void OnEnable()
	{
		effectIncrement = 0;
		// With increment at -1, the first spin at multiplier 2 moves it to 0, which is an empty
		// bar.
		cachedtMult = 2; // machine default but use this for correct effects
		increment = -1;
		progressSlider.SetSliderValue(0, 0, null);
		
		NGUITools.SetActive(maxLabel, false);
	}

	void Initialize()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		wealthGodMachine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as WealthGodSlotMachine;
	}
	

	
	void OnSpinStarted()
	{
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.waysPay && MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.WealthGod)
			SetMultiplier(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.creditWinningsMult);
	}
	
	void SetMultiplier(decimal mult)
	{
		
		effectIncrement++;
		// The glow turns on every eighth call, and ShowEffect resets the counter.
		if (effectIncrement >= effectIntervals)
			ShowEffect();
		
		// At multiplier 2, increment counts 0 to 5, filling the bar at 0.0, 0.2 and so on up to
		// 1.0; a new multiplier jumps it to 5, a full bar.
		if (cachedtMult == mult)
			increment ++;
		else
			increment = progressTotal;
		
			
		// Once the bar is full and the multiplier is unchanged, later spins leave the label and
		// slider untouched.
		if (increment > progressTotal && cachedtMult == mult)
			return;
		
		// The label shows the held multiplier, or x1 when that is zero or below.
		multiplierLabel.text = "x" + (cachedtMult>0 ? cachedtMult.ToString() : "1");
		
		progressSlider.SetSliderValue(increment/progressTotal, 0, gameObject);
	}
	
	void OnProgressTweenComplete()
	{
		
		if (cachedtMult < MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.creditWinningsMult)
		{
			ShowEffect();
			
			cachedtMult = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.creditWinningsMult;
			
			// At or above freespinMaxMult, the bar stays full and the max label appears.
			if (cachedtMult >= (decimal)wealthGodMachine.freespinMaxMult)
			{
				NGUITools.SetActive(maxLabel, true);
			}
			else
			{
				increment = 0;
				progressSlider.SetSliderValue(0, 0, gameObject);
				NGUITools.SetActive(maxLabel, false);
			}
		}
		
		multiplierLabel.text = "x" + (cachedtMult>0 ? cachedtMult.ToString() : "1");
		
	}
	
	void ShowEffect()
	{
		effectIncrement = 0;
		NGUITools.SetActive(levelUpGlow.gameObject, true);
	}
}
