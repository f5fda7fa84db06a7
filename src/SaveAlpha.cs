/*
 * Records the alpha of every scrap texture and chest sprite when Save runs, then restarts each
 * tweener on the panel from its reset state. On each later enable the saved alphas are written
 * back by index, so the arrays must keep their lengths between save and restore. Before the first
 * Save, enabling restores nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveAlpha : MonoBehaviour {
	public UITexture[] scraps;
	public UISprite[] chests;
	public GameObject panel;
	private List<float> savedScrapAlpha;
	private List<float> savedChestAlpha;

	void OnEnable()
	{
		if (savedChestAlpha == null || savedScrapAlpha == null)
		{
			return;
		}
		Debug.Log("Loaded alphas");
		for (int i = 0; i < scraps.Length; i++)
		{
			scraps[i].alpha = savedScrapAlpha[i];
		}
		for (int j = 0; j < chests.Length; j++)
		{
			chests[j].alpha = savedChestAlpha[j];
		}
	}

	void Save()
	{
		savedChestAlpha = new List<float>();
		savedScrapAlpha = new List<float>();
		for (int i = 0; i < scraps.Length; i++)
		{
			savedScrapAlpha.Add(scraps[i].alpha);
		}
		for (int j = 0; j < chests.Length; j++)
		{
			savedChestAlpha.Add(chests[j].alpha);
		}
		UITweener[] tweeners = panel.GetComponents<UITweener>();
		if (tweeners.Length > 0)
		{
			for (int k = 0; k < tweeners.Length; k++)
			{
				tweeners[k].Reset();
				tweeners[k].enabled = true;
			}
		}
	}
}
