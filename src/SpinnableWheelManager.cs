/*
 * Builds and animates a prize wheel. Initialize creates one wedge per value under the radial grid,
 * ranks the distinct values into the color presets, and turns the grid to the highest-value wedge;
 * UpdateData relabels the wedges without rebuilding them. Spin chains three tweens on the grid: a
 * wind-up, a multi-turn spin to the target wedge, and a punch. It fires onStartWindup,
 * onWindupComplete, onSpinComplete and onPunchComplete in that order. lastIndex remembers the
 * target wedge for getLastWedgeValue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpinnableWheelManager : MonoBehaviour
{
	[Serializable]
	public class WedgeColorPreset
	{
		public float value;

		public string uniqueName = string.Empty;

		public Color textColor = Color.white;

		public Color effectColor = Color.white;

		public Color wedgeColor = Color.white;

		public Color frameColor = Color.white;
	}

	public WedgeColorPreset[] wedgeColorPresetList;

	public UIRadialGrid radialGrid;

	public GameObject wedgeObject;

	public GameObject wedgeHighlight;

	public int extraRotations = 2;

	public float startForce = -36f;

	public float stage1Duration = 3f;

	public GoEaseType spinStage1Type;

	public GoEaseType spinStage2Type = GoEaseType.CubicInOut;

	public float stage2Duration = 10f;

	public GoEaseType spinStage3Type = GoEaseType.Punch;

	public float stopForce = 36f;

	public float stage3Duration = 3f;

	private GoTweenChain tweenChain;

	private List<WheelWedgeData> wedgeDataList = new List<WheelWedgeData>();

	public AudioClip wheelSpinSound;

	public AudioClip wheelStopSound;

	public AudioClip wheelWinSound;

	private AudioSource wheelAudioSource;

	private decimal[] wedgeValues;

	public Action onStartWindup = delegate()
	{
	};

	public Action onWindupComplete = delegate()
	{
	};

	public Action onSpinComplete = delegate()
	{
	};

	public Action onPunchComplete = delegate()
	{
	};

	public bool isSpinning;

	private int lastIndex;

	public void Initialize(decimal[] wedgeData, string textFormat)
	{
		wedgeValues = wedgeData;
		InitializeWedgeColorPresets(wedgeData);
		for (int i = 0; i < wedgeData.Length; i++)
		{
			GameObject gameObject = NGUITools.AddChild(radialGrid.gameObject, wedgeObject);
			WheelWedgeData item = gameObject.GetComponent<WheelWedgeData>();
			wedgeDataList.Add(item);
		}
		// Reposition must run before UpdateWheelWedges, which reads each wedge's rotation from the
		// grid layout.
		radialGrid.Reposition();
		int num = UpdateWheelWedges(wedgeData, textFormat);
		lastIndex = num;
		radialGrid.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, wedgeDataList[num].angle));
	}

	public void UpdateData(decimal[] wedgeData, string textFormat)
	{
		// The array length must match the wedges built by Initialize; otherwise the call is
		// ignored.
		if (wedgeData.Length != wedgeDataList.Count)
		{
			return;
		}
		wedgeValues = wedgeData;
		InitializeWedgeColorPresets(wedgeData);
		UpdateWheelWedges(wedgeData, textFormat);
	}

	public void Spin(int index)
	{
		lastIndex = index;
		isSpinning = true;
		wedgeHighlight.SetActive(false);
		tweenChain = new GoTweenChain();
		GoTweenConfig config = new GoTweenConfig().localEulerAngles(new Vector3(0f, 0f, startForce), true).setEaseType(spinStage1Type).onComplete(delegate(AbstractGoTween chargeComplete)
		{
			OnChargeComplete();
		});
		// Stage two is absolute: it ends extraRotations full turns plus the target wedge angle, so
		// 2 turns and 45 degrees gives 765. Stages one and three pass true, which shifts the grid
		// by startForce and stopForce from its current rotation.
		GoTweenConfig config2 = new GoTweenConfig().localEulerAngles(new Vector3(0f, 0f, 360f * extraRotations + wedgeDataList[index].angle), false).setEaseType(spinStage2Type).onComplete(delegate(AbstractGoTween spinComplete)
		{
			OnSpinComplete();
		});
		GoTweenConfig config3 = new GoTweenConfig().localEulerAngles(new Vector3(0f, 0f, stopForce), true).setEaseType(spinStage3Type).onComplete(delegate(AbstractGoTween punchComplete)
		{
			OnPunchComplete(wedgeDataList[index].angle);
		});
		GoTween tween = new GoTween(radialGrid.gameObject.transform, stage1Duration, config);
		GoTween tween2 = new GoTween(radialGrid.gameObject.transform, stage2Duration, config2);
		GoTween tween3 = new GoTween(radialGrid.gameObject.transform, stage3Duration, config3);
		tweenChain.append(tween).append(tween2).append(tween3).autoRemoveOnComplete = true;
		tweenChain.play();
		onStartWindup();
		wheelAudioSource = SoundManager.PlaySFX(wheelSpinSound, true);
	}

	private void OnChargeComplete()
	{
		onWindupComplete();
	}

	private void OnSpinComplete()
	{
		StopWheelSound();
		onSpinComplete();
	}

	private void OnPunchComplete(float angle)
	{
		wedgeHighlight.SetActive(true);
		isSpinning = false;
		// Snaps to the exact wedge angle after the punch so the wheel rests on the target.
		radialGrid.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
		onPunchComplete();
	}

	private void StopWheelSound()
	{
		if ((bool)wheelAudioSource)
		{
			SoundManager.StopSFXObject(wheelAudioSource);
		}
		// The stop and win sounds play even when no spin loop was playing.
		SoundManager.PlaySFX(wheelStopSound);
		SoundManager.PlaySFX(wheelWinSound, false, 0.3f);
	}

	private int UpdateWheelWedges(decimal[] wedgeData, string textFormat)
	{
		int result = 0;
		for (int i = 0; i < wedgeData.Length; i++)
		{
			int colorPresetIndexFromValue = GetColorPresetIndexFromValue(wedgeData[i]);
			// Preset 0 holds the highest value, so this keeps the last wedge carrying the top
			// value; for values {2,5,3,5} it returns 3.
			if (colorPresetIndexFromValue == 0)
			{
				result = i;
			}
			// Converts the grid rotation into the wheel angle that brings this wedge up: a wedge
			// at 120 degrees gives -30, which wraps to 330.
			float num = 90f - wedgeDataList[i].gameObject.transform.localRotation.eulerAngles.z;
			if (num <= -1f)
			{
				num += 360f;
			}
			wedgeDataList[i].SetWedge(wedgeColorPresetList[colorPresetIndexFromValue].value, wedgeColorPresetList[colorPresetIndexFromValue].uniqueName, wedgeColorPresetList[colorPresetIndexFromValue].textColor, wedgeColorPresetList[colorPresetIndexFromValue].effectColor, wedgeColorPresetList[colorPresetIndexFromValue].wedgeColor, wedgeColorPresetList[colorPresetIndexFromValue].frameColor, num, wedgeDataList[i].gameObject.transform.localRotation.eulerAngles.z, textFormat);
		}
		return result;
	}

	public int GetColorPresetIndexFromValue(decimal val)
	{
		// Values are compared as floats parsed from strings, the same conversion
		// InitializeWedgeColorPresets uses, so equal decimals match exactly; -1 means no preset
		// holds the value.
		float num = float.Parse(val.ToString());
		for (int i = 0; i < wedgeColorPresetList.Length; i++)
		{
			if (num == wedgeColorPresetList[i].value)
			{
				return i;
			}
		}
		return -1;
	}

	private void InitializeWedgeColorPresets(decimal[] wedgeData)
	{
		List<decimal> list = new List<decimal>(wedgeData);
		// Sorts descending and removes adjacent duplicates, so {2,5,3,5} becomes {5,3,2} and fills
		// preset values 5, 3, 2. Presets beyond the distinct count keep their old values, and the
		// list needs at least as many presets as distinct values.
		list.Sort((decimal x, decimal y) => y.CompareTo(x));
		int index = 0;
		while (index < list.Count && index + 1 <= list.Count - 1)
		{
			if (list[index] == list[index + 1])
			{
				list.RemoveAt(index);
				continue;
			}
			index++;
		}
		for (int i = 0; i < list.Count; i++)
		{
			wedgeColorPresetList[i].value = float.Parse(list[i].ToString());
		}
	}

	public decimal getLastWedgeValue()
	{
		return wedgeValues[lastIndex];
	}
}
