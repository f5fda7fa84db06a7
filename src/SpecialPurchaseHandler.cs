/*
 * Base for components that claim purchases by id, apply them, and can optionally react to
 * failures.
 */
using UnityEngine;

public abstract class SpecialPurchaseHandler : MonoBehaviour
{
	[SerializeField]
	public abstract string PackageId { get; }
	public abstract void HandlePurchase(ref PurchaseModel purchased);
	public abstract bool CanHandlePurchase(string id);

	virtual public void HandlePurchaseFailed()
	{

	}

}
