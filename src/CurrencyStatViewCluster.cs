/*
 * Holds, through a serialisable UISetup class, a CurrencyStatView prefab field on the component.
 */
using UnityEngine;
using System;

public class CurrencyStatViewCluster : MonoBehaviour
{
	[Serializable]
	public class UISetup{
		[SerializeField] CurrencyStatView currencyStatViewPrefab;
	}
	
	[SerializeField] UISetup UI;
	// Use this for initialization
	void Start () {
	}

	void CreateStats(){

	}
}
