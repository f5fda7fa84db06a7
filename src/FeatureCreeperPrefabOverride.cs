/*
 * Runs in edit mode too. On Awake it overwrites the sibling FeatureCreeper's featureName with
 * forceCreeperToString when that string is non-empty; the creeper is fetched lazily and cached.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(FeatureCreeper))]
public class FeatureCreeperPrefabOverride : MonoBehaviour {
	private FeatureCreeper attachedCreeper;
	private FeatureCreeper AttachedCreeper { get { if (null == attachedCreeper) { attachedCreeper = GetComponent<FeatureCreeper>(); } return attachedCreeper; } }

	[SerializeField] private string forceCreeperToString = string.Empty;

	void Awake () {
		if( !string.IsNullOrEmpty(forceCreeperToString) ) {
			AttachedCreeper.featureName = forceCreeperToString;
		}
	}
}
