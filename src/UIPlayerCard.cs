/*
 * VIP progress card that shows tier spend amounts and bonus percents, then animates a bar up to
 * the player's total purchases. The first enable runs Init and re-enters OnEnable. Each ready
 * enable reads the VIP level and, in small mode, rewrites the first two amounts and percents to
 * the current tier's bounds. It then refreshes the labels and tweens sliderAnimValue from 0. Each
 * tween update drives both bars, the spent label, the bar color and the current bonus. Disabling
 * kills the tweens and resets the bars.
 */
using UnityEngine;
using System;

public class UIPlayerCard : MonoBehaviour
{
	public bool ignoreTimeScale;
	public UISlider progressBar;
	public UISlider progressBar2;
	public UILabel totalSpentLabel;
	public UILabel currentBonus;
	public UILabel xAwayLabel;
	public UISprite barForegroundSprite;
	public UnityEngine.Transform background;
	public UnityEngine.Color[] tierColors;
	public UILabel[] amountLabels;
	public UILabel[] percentLabels;
	public int[] bonusPercents = new int[11]{0, 10, 20, 30, 40, 75, 100, 125, 150, 175, 200};
	public int[] totalAmounts = new int[11]{0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000};
	private int dollarsSpent;
	private bool isReady;
	public float sliderAnimValue {get;set;}
	public bool isSmall = false;
	public float sliderTime = 3f;
	public GoEaseType easeType = GoEaseType.ExpoInOut;

	public UIPlayerCard()
	{
	}

	private void OnEnable()
	{
		if (this.isReady)
		{
			// Rounds to the nearest dollar, e.g. 9.6 becomes 10.
			this.dollarsSpent = (int)Math.Round((double)App.Player.TotalPurchase);
			//get vip data
			int level = VipHandler.Instance.GetVIPLevel(-1);
			int maxItemRange = VipHandler.GetVIPConfiguration().Count;
			if (isSmall)
			{
				// Slot 0 holds the requirement of the tier below the current level (0 at level 0),
				// capped at the maximum achievable. Slot 1 holds the current level's requirement,
				// or the overall maximum at the top level.
				totalAmounts[0] = level - 1 >= 0 ? VipHandler.Instance.GetRequiredPointsByIndex(level-1) : 0; //make sure lower than max amount
				if (totalAmounts[0] > VipHandler.Instance.GetMaxAmountAchievable()) {
					totalAmounts[0] = VipHandler.Instance.GetMaxAmountAchievable();
				}
				totalAmounts[1] = level < maxItemRange ? VipHandler.Instance.GetRequiredPointsByIndex(level) : VipHandler.Instance.GetMaxRequiredPoints();
				bonusPercents[0] = level - 1 >= 0 ? VipHandler.Instance.GetVIPPurchasePercentByIndex(level-1) : 0; //make sure lower than max amount
				if (bonusPercents[0] > VipHandler.Instance.GetMaxBonusAchievable()) {
					bonusPercents[0] = VipHandler.Instance.GetMaxBonusAchievable();
				}
				bonusPercents[1] = level < maxItemRange ? VipHandler.Instance.GetVIPPurchasePercentByIndex(level) : VipHandler.Instance.GetMaxRequiredPoints();
			}
			this.UpdateLabels(this.amountLabels, this.totalAmounts, false);
			this.UpdateLabels(this.percentLabels, this.bonusPercents, true);
			// The previous tier's requirement is passed so small mode can measure progress from
			// the start of the tier.
			this.TweenSlider(this.dollarsSpent, level - 1 >= 0 ? VipHandler.Instance.GetRequiredPointsByIndex(level-1) : 0);
		}
		else
		{
			// When Init leaves isReady set, the repeated call takes the ready branch.
			this.Init();
			this.OnEnable();
		}
	}

	private void OnDisable()
	{
		// Stopping the tweens first keeps an in-flight update from moving the bars after they are
		// reset.
		Go.killAllTweensWithTarget(this.gameObject);
		ResetSlider();
	}

	private void Init()
	{
		this.isReady = true;
		this.SetTotalSpent = (int)App.Player.TotalPurchase;
		if (this.amountLabels.Length <= 0 || this.percentLabels.Length <= 0)
		{
			this.isReady = false;
			return;
		}
		this.UpdateLabels(this.amountLabels, this.totalAmounts, false);
		this.UpdateLabels(this.percentLabels, this.bonusPercents, true);
	}

	public int SetTotalSpent
	{
		get
		{
			return this.dollarsSpent;
		}
		set
		{
			this.dollarsSpent = value;
		}
	}

	public void SetBonusValues(int[] values)
	{
		this.bonusPercents = values;
		this.UpdateLabels(this.percentLabels, this.bonusPercents, true);
	}

	public void SetSpendValues(int[] values)
	{
		this.totalAmounts = values;
		this.UpdateLabels(this.amountLabels, this.totalAmounts, false);
	}

	public void SetMessage(string msg)
	{
		if (this.xAwayLabel != null)
		{
			this.xAwayLabel.text = msg;
		}
	}

	public void ResetSlider()
	{
		if (this.progressBar2 != null)
		this.progressBar2.sliderValue = 0.01f;
		this.progressBar.sliderValue = 0.01f;
	}

	private void UpdateLabels(UILabel[] labels, int[] values, bool isPercent)
	{
		for (int i = 0; i < labels.Length; i++) 
		{
			if (null == labels[i])
			{
				return;
			}
			// Labels beyond the values array are hidden; amounts get a leading $ and percents a
			// trailing %.
			if (i < values.Length) 
			{
				labels[i].gameObject.SetActive(true);
				labels[i].text = isPercent ? values[i].ToString() + "%" : "$" + values[i].ToString();
			} 
			else 
			{
				labels[i].gameObject.SetActive(false);
			}
		}
	}

	private void TweenSlider(float totalSpent, int previousOne)
	{
		float sliderValue;
		// Below 1000, small mode divides the progress past the tier start by 100, e.g. 250 from
		// 200 gives 0.5. Large mode divides by the last total, e.g. 250 of 1000 gives 0.25.
		if(totalSpent < 1000)
		{
			sliderValue = isSmall ? (totalSpent - previousOne) / 100 : totalSpent / (float)this.totalAmounts[this.totalAmounts.Length - 1];
		}
		else
		{
			sliderValue = (float)this.dollarsSpent / (float)this.totalAmounts[this.totalAmounts.Length - 1];
		}

		this.sliderAnimValue = 0.0f;
		GoTweenConfig go = new GoTweenConfig();
		// Go tweens the sliderAnimValue property by name from 0 to the target over sliderTime
		// seconds.
		go.floatProp("sliderAnimValue", sliderValue);
		go.setEaseType(this.easeType);
		go.onUpdate(delegate (AbstractGoTween sliderUpdate)
		{
			this.UpdateTotalSpent(this.sliderAnimValue);
		});
		Go.to(this, sliderTime, go);
	}

	private int GetIndexFromSliderValue(float val)
	{
		// Ten slider steps per bonus index, clamped to the last index; e.g. 0.37 gives index 3.
		int index = Mathf.Min(Mathf.FloorToInt(val * 10f), bonusPercents.Length-1);
		return index;
	}

	private void UpdateTotalSpent(float val)
	{
		this.progressBar.sliderValue = Mathf.Max(val, 0.01f);
		// The second bar snaps down to tenths, e.g. 0.37 shows 0.3, while the first bar follows
		// the value smoothly.
		float temp = (val) * 10;
		float val2 = Mathf.Floor(temp) / 10;
		if (this.progressBar2 != null)
		{
			this.progressBar2.sliderValue = Mathf.Max(val2, 0.01f);
		}
		float tSpent;
		if (isSmall)
		{
			if(dollarsSpent < 1000)
			{
			// Shows the tier start plus up to 100 more, e.g. a tier start of 200 at 0.5 shows
			// $250.
			tSpent = totalAmounts[0] + 100*val;
			}
			else
			{
			tSpent = totalAmounts[1] * val;
			}
		}
		else
		{
			tSpent = totalAmounts[totalAmounts.Length - 1] * val;
		}
		int tSpentInt = Mathf.FloorToInt(tSpent);

		if(null != totalSpentLabel)
		{
			totalSpentLabel.text = "$" + tSpentInt.ToString();
		}
		if(null != barForegroundSprite)
		{
			barForegroundSprite.color = this.tierColors[ReflectColorFromValue(val)];
		}
		if (currentBonus != null)
		{
			currentBonus.text = bonusPercents[GetIndexFromSliderValue(val)].ToString() + "%";
		}
		MatchForegroud();
	}

	private void MatchForegroud()
	{
		if(null != background)
		{
			background.localScale = this.progressBar.foreground.localScale;
		}
	}

	private void UpdateBarColor(Color c)
	{
		this.barForegroundSprite.color = c;
	}

	private int ReflectColorFromValue(float val)
	{
		int colorIndex = 0;
		// Bands: below 0.1 gives 0, each further 0.2 adds one, and 0.9 or more gives 5, so
		// tierColors needs at least six entries.
		if (val >= 0.9f)
		{
			colorIndex = 5;
		}
		else if (val >= 0.7f)
		{
			colorIndex = 4;
		}
		else if (val >= 0.5f)
		{
			colorIndex = 3;
		}
		else if (val >= 0.3f)
		{
			colorIndex = 2;
		}
		else if (val >= 0.1f)
		{
			colorIndex = 1;
		}
		else if (val >= 0.0f)
		{
			colorIndex = 0;
		}
        return colorIndex;
	}
}
