/*
 * Tints the shared material with the currency theme color at start, which affects every renderer
 * using that material.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class VariableGameBasedColor : MonoBehaviour {
	
	void Start () {
		
		MeshRenderer renderer = transform.GetComponent<MeshRenderer>();
		renderer.sharedMaterial.color = App.StoreConfig.CurrencyTheme.GetCurrencyColor();
	}
}
