using UnityEngine;

/// <summary>
/// On Disable Reset Tweens.
/// </summary>
public class OnDisableResetTween : MonoBehaviour {
	
	void OnDisable(){
		ResetEffectRecursively(this.transform);
		
	}
	/// <summary>
	/// Resets Tween values and starts tween.
	/// </summary>
	public void ResetEffectRecursively(Transform t){
		UITweener[] skids = t.GetComponents<UITweener>();
		
		if (skids.Length > 0) {
			for (int i = 0; i < skids.Length; i++) {
				skids [i].Reset ();
				skids [i].enabled = true;
			}
		}
		foreach (Transform child in t) {
			ResetEffectRecursively (child);
		}
	}
}
