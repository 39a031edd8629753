// Stand-in for the app store's billing service. It answers unpaid: it holds no purchases, so a
// restore restores nothing and finishes. Only a test's own call may add a purchased product id to
// purchasedProducts, or set nextRestoreError to make the next restore fail.
using System;
using System.Collections.Generic;

public static class StoreKit
{
	public static readonly List<string> purchasedProducts = new List<string>();
	public static string nextRestoreError;
	// The store's events; each listener that is set replaces the one before.
	public static Action<string> purchaseRestored;
	public static Action restoreFinished;
	public static Action<string> restoreFailed;

	public static void RestoreCompletedTransactions()
	{
		if (nextRestoreError != null)
		{
			var error = nextRestoreError;
			nextRestoreError = null;
			restoreFailed?.Invoke(error);
			return;
		}
		foreach (var productId in purchasedProducts)
			purchaseRestored?.Invoke(productId);
		restoreFinished?.Invoke();
	}
}
