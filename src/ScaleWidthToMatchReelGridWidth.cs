/*
 * At startup, multiplies this object's X scale by the reel grid column width times a fixed factor;
 * a width of 2 multiplies X by about 3.42.
 */
using UnityEngine;

public class ScaleWidthToMatchReelGridWidth : MonoBehaviour {
	
	void Start()
	{
        float localGridWidth = MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.gridColumnWidth * 1.7123288f;
		transform.localScale = new Vector3 (transform.localScale.x * localGridWidth, transform.localScale.y, transform.localScale.z);
	}
}
