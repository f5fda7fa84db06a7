// Stand-in for the native in-app billing plugin (Google Play / App Store): no store is reachable, so every purchase answers cancelled, restore finds nothing and there is no active subscription.
using System;
using System.Collections.Generic;

namespace Billing
{
	public static class StoreBilling
	{
		/// <summary>
		/// How the store answers a purchase: the stand-in's own answer, cancelled. Only a test may put a paid answer
		/// here, from code in tests/.
		/// </summary>
		public static Action<string, Action<string, string, string>, Action<string, string>> Answer = Cancel;

		public static void Purchase(string sku, Action<string, string, string> onPurchased, Action<string, string> onFailed)
		{
			Answer(sku, onPurchased, onFailed);
		}

		/// <summary>
		/// Answers the purchase as failed, with the reason "User_Cancelled" (the game's
		/// NativePurchaseErrorCode name); onPurchased (sku, token, packageName) is never called.
		/// </summary>
		public static void Cancel(string sku, Action<string, string, string> onPurchased, Action<string, string> onFailed)
		{
			Console.WriteLine("[Billing] purchase of " + sku + ": no store available, cancelled");
			if (onFailed != null)
			{
				onFailed(sku, "User_Cancelled");
			}
		}

		/// <summary>
		/// Answers with the skus of previous purchases: always none.
		/// </summary>
		public static void RestorePurchases(Action<List<string>> onRestored)
		{
			Console.WriteLine("[Billing] restore: nothing to restore");
			if (onRestored != null)
			{
				onRestored(new List<string>());
			}
		}

		/// <summary>
		/// The sku of the subscription the store reports as active: always none.
		/// </summary>
		public static string GetActiveSubscriptionSku()
		{
			return null;
		}
	}
}
