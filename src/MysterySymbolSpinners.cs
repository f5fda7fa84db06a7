/*
 * Mystery Stacks machine: before the reels spin, a spinner above each reel turns for spinTime
 * seconds and stops on the mystery symbol that reel will stack this spin; then the spin goes on.
 * startSpinning runs the spinners of the scene, or goes straight on when there are none.
 */
using System;
using System.Collections;
using UnityEngine;

public class MysterySymbolSpinners : MonoBehaviour
{
	public UISprite[] spinnerSprites = new UISprite[0];
	public float spinTime = 0.5f;

	public static void startSpinning(Action onFinished)
	{
		MysterySymbolSpinners spinners = FindObjectOfType<MysterySymbolSpinners>();
		if (spinners == null || !spinners.gameObject.activeInHierarchy)
		{
			onFinished();
			return;
		}
		spinners.StartCoroutine(spinners.Spin(onFinished));
	}

	private IEnumerator Spin(Action onFinished)
	{
		MysteryStacksSlotMachine machine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as MysteryStacksSlotMachine;
		yield return new WaitForSeconds(spinTime);
		if (machine != null)
		{
			for (int i = 0; i < spinnerSprites.Length && i < machine.mysterySymbols.Length; i++)
			{
				spinnerSprites[i].spriteName = machine.mysterySymbols[i];
			}
		}
		onFinished();
	}
}
