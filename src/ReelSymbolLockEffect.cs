/*
 * Toggles a lock overlay on a reel symbol and realigns its scrolling UV textures so they animate
 * in step.
 */
using UnityEngine;

[RequireComponent(typeof(ReelSymbol))]
public class ReelSymbolLockEffect : MonoBehaviour
{
	private ReelSymbol reelSymbol;
	public Transform lockEffectRoot;
	[SerializeField]
	private TextureScrollUV[] synchronizeUVs;

	private void Awake()
	{
		reelSymbol = GetComponent<ReelSymbol>();
	}

	private void Start()
	{
	}

	public void ShowLocked(bool state)
	{
		NGUITools.SetActive(lockEffectRoot.gameObject, state);
	}

	public void SynchronizeEffect()
	{
		// An empty array does nothing.
		foreach (TextureScrollUV texScrollUv in this.synchronizeUVs)
		{
			texScrollUv.SynchronizeUVs();
		}
	}
}
