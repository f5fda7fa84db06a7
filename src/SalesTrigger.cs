/*
 * Popup that shows the current sale window when enabled and turns itself off on the OnSalesClosed
 * notification.
 */
using UnityEngine;

public class SalesTrigger : MonoBehaviour
{
	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSalesClosed");
	}
	
	private void OnEnable()
	{
		MonoSingleton<SaleWindowManager>.Instance.ShowWindow();
	}
	
	private void OnSalesClosed()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
