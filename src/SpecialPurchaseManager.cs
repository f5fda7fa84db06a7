/*
 * Persistent singleton that collects the purchase handlers on its own object. It routes each
 * completed purchase to the first handler that claims its id, and passes failures to every
 * handler. Duplicate instances created later destroy themselves.
 */
using System.Linq;
using UnityEngine;
using System;

[System.Serializable]
public class SerializableIAP : SerializableKeyValuePair<string, SpecialPurchaseHandler> { }

public class SpecialPurchaseManager : MonoSingleton<SpecialPurchaseManager> {
	private static bool initialized = false;

	private void Awake()
	{
		Initialize();
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		SPHs = gameObject.GetComponents<SpecialPurchaseHandler>();
	}

	void Initialize()
	{
		// Only the first instance survives scene loads. It is detached from its parent because
		// DontDestroyOnLoad acts on root objects.
		if (initialized && gameObject != MonoSingleton<SpecialPurchaseManager>.Instance.gameObject) //there is a duplicated object
		{
			Destroy(gameObject);
			return;
		}

		gameObject.transform.parent = null;
		DontDestroyOnLoad (gameObject);

		initialized = true;
	}

	private SpecialPurchaseHandler GetHandler(string id) 
	{
		// First throws InvalidOperationException when no handler claims the id.
		return SPHs.First(b => b.CanHandlePurchase(id));
	}

	#region API
	public void ErrorInPurchase(string errorMessage)
	{
		foreach (SpecialPurchaseHandler p in SPHs) {
			p.HandlePurchaseFailed();
		}
	}

	public void HandlePurchased(ref PurchaseModel p)
	{
		DelegatePurchaseToHandler(ref p);
	}
	#endregion

	#region Internal
	public void DelegatePurchaseToHandler(ref PurchaseModel purchased) 
	{
		GetHandler(purchased.Id).HandlePurchase(ref purchased);
	}

	private SpecialPurchaseHandler[] SPHs;
	#endregion
}
