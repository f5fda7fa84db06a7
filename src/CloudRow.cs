/*
 * One row of cloud buttons. Init instantiates numberOfClouds CloudButton children named "1", "2"…
 * and disables them. SetRow shuffles this row's values from the slot machine's stairwayData.
 * Enabling assigns each nonzero value scaled by bet and line level. Dimming reveals each cloud's
 * stored value. In both cases it sets the buttons' enabled state and turns on auto-press during
 * autoplay.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class CloudRow : MonoBehaviour {
	public CloudButton cloudPrefab;
	public int numberOfClouds = 4;
	public int rowNumber;
	
	CloudButton[] clouds;
	UITable table;
	AudioClip rowWinSound;
	
	public void Init() {
		table = gameObject.GetComponent(typeof(UITable)) as UITable;
		
		clouds = new CloudButton[numberOfClouds];
		
		for (int i = 0; i < numberOfClouds; i++) {
			GameObject newObj = NGUITools.AddChild(gameObject, cloudPrefab.gameObject);
			clouds[i] = newObj.GetComponent(typeof(CloudButton)) as CloudButton;
			// These names become the suffix of the CloudPickedN message each cloud sends.
			clouds[i].name = (i+1).ToString();
		}
		
		table.repositionNow = true;
		
		DisableRow();
	}
	
	// Update is called once per frame
	public void Update () { }
	
	public void EnableRow() {
		SetRow(true,false);
	}
	
	public void DisableRow() {
		SetRow(false,false);
	}
	
	public void DisableRowSeeThru() {
		SetRow(false,true);
	}
	
	public void SetRow(bool state, bool makeSeeThru) {	
		int cloudNum = UnityEngine.Random.Range(0,4);		
		
		int i = 0;		
		//set number of cloud values
		List<int> posCloudValues = new List<int>();
		
		List<int> cloudValues = new List<int>();
		// Row 1 reads stairwayData[0]. Each entry needs at least numberOfClouds values.
		for (i = 0; i < numberOfClouds; i++) cloudValues.Add(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.stairwayData[rowNumber-1][i]);		

		// Draws entries at random without replacement, giving a random order. [0,5,10,20] might
		// become [10,0,20,5].
		while (cloudValues.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, cloudValues.Count);
			posCloudValues.Add(cloudValues[index]);
			cloudValues.RemoveAt(index);
		}		
		
		i = 0;		
		foreach (CloudButton cloud in clouds) {			
			UIButton button = cloud.button;
			
			// Dimming makes disabled buttons half transparent and shows values set by the earlier
			// enable pass. The shuffle made in this call is not used on this path.
			if (makeSeeThru) {
				button.disabledColor.a = 0.5f;
				cloud.ShowValue();
			} else if (state) {
				// A zero entry leaves the cloud's creditValue unchanged, so a fresh cloud stays at
				// zero and becomes a losing cloud.
				if (posCloudValues[i] != 0) 
				{
					// Value × bet level × line level: 5 × 2 × 10 gives 100.
					cloud.SetValue((decimal)posCloudValues[i] * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinBetLevel * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinLineLevel);
					cloud.SetSound(rowWinSound);
				}
			}
			
			button.isEnabled = state;
			i++;
		}
		
		// During autoplay, an enabled row needs an AutoPressIfAutoPlay component on the same
		// object.
		if (state && AutoPlaySelf.playing) {
			AutoPressIfAutoPlay ap = gameObject.GetComponent(typeof(AutoPressIfAutoPlay)) as AutoPressIfAutoPlay;
			ap.enabled = true;
		}
	}
	
	public void SetSounds(AudioClip winSound) {
		rowWinSound = winSound;
	}
	
	public void CloudPicked(int num) { }
	
	public void CloudPicked1() {
		CloudPicked(1);
	}
	
	public void CloudPicked2() {
		CloudPicked(2);
	}
	
	public void CloudPicked3() {
		CloudPicked(3);
	}
	
	public void CloudPicked4() {
		CloudPicked(4);
	}
	
	/// <summary>
	/// Returns -1, 0 or 1, because the int overload of Range excludes the upper bound.
	/// </summary>
	public int RandomSort() { return UnityEngine.Random.Range(-1,2); }
}
