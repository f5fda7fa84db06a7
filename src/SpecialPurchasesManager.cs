/*
 * Persistent singleton that receives purchase results as Unity messages. It keeps only special
 * packages, meaning those whose kind is not credits, eggs, keys, powerups, bundle or powerspin. It
 * announces each one through the notification center and by SendMessage to an observer list set in
 * the inspector. Failures post the PF notification. Observers are cleared on every level load, so
 * they must be reassigned for each scene.
 */
using System;
using UnityEngine;

/*
 * I have this whole weirdness because Unity sends the message to ALL objects if the object is null.
 */

public class SpecialPurchasesManager : MonoBehaviour 
{
	public static string PF = "PurchaseFailed";
	[SerializeField]
	private UnityEngine.GameObject[] observers;
	private bool initialized = false;
	
	private static SpecialPurchasesManager _instance;
	[SerializeField]
	private string lastPurchase = string.Empty;
	
	public void Initialize()
	{
		if (initialized)
		{
			return;
		}
		initialized = true;	
	}

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	private void OnLevelWasLoaded()
	{
		observers = null;
	}
	
	private void OnPurchaseCompleted(string packagePurchased)
	{
		if (!IsSpecialPurchase(packagePurchased))
		{
			return;
		}	
		
		string purchaseName = getPackageKind(packagePurchased);
		lastPurchase = purchaseName;
		
		NotificationCenter.DefaultCenter.PostNotification(this, purchaseName);
		// Null entries are skipped, and the purchase kind is used as the method name sent to each
		// observer.
		if (observers != null)
		{
			foreach (GameObject observer in observers)
			{
				if (observer != null)
				{
					observer.SendMessage(lastPurchase);
				}
			}
		}
	}
	
	private void OnPurchaseFailed(string errorFired)
	{
		NotificationCenter.DefaultCenter.PostNotification(this, PF);
	}
	
	private bool IsSpecialPurchase(string package)
	{
		string packageKind = getPackageKind(package);
		bool result = true;
		switch(packageKind)
		{
			case "credits":
			case "eggs":
			case "keys":
			case "powerups":
			case "bundle":
			case "powerspin":
			{
				result = false;
			}break;
		}
		
		return result;
	}
	
	private string getPackageKind(string packageTag)
	{
		// Takes the text after the last underscore minus its final character. For example,
		// "x_keys5" (length 7, underscore at 1) gives Substring(2, 4) = "keys".
		int index = packageTag.LastIndexOf("_");
		return packageTag.Substring(index+1, packageTag.Length - index - 2);
	}

	// public accessors 
	public static SpecialPurchasesManager Instance
	{
		get
		{
			// Reuses a manager already in the scene before creating a new GameObject for one.
			if (_instance == null)
			{
				_instance = (SpecialPurchasesManager)FindObjectOfType(typeof(SpecialPurchasesManager));

				if (_instance == null)
				{
					_instance = new GameObject("SpecialPurchasesManager").AddComponent("SpecialPurchasesManager") as SpecialPurchasesManager;
					_instance.Initialize();
				}
			}
			return _instance;
		}
	}
}
