// Stand-in for the app store's billing (in-app purchases), written from this project's callers
// (StoreManager). There is no store here: a product request answers the one product asked for; a
// purchase fails as unpaid; a restore finds nothing. Only a test's own call may set paid, and then
// a purchase or a restore validates the receipt. Every answer is given before the call returns.
using System;

public static class Billing
{
	/// <summary>Set by tests only; nothing here sets it.</summary>
	public static bool paid = false;

	public static event Action<string> productListReceived;
	public static event Action<string> productListFailed;
	public static event Action<string> purchaseFailed;
	public static event Action<string> purchaseCancelled;
	public static event Action receiptValidated;
	public static event Action<string> receiptFailed;

	/// <summary>Answers the product through productListReceived.</summary>
	public static void RequestProductData(string productId)
	{
		if (productListReceived != null) productListReceived(productId);
	}

	/// <summary>Answers purchaseFailed ("unpaid"), or receiptValidated when paid.</summary>
	public static void Buy(string productId)
	{
		if (paid)
		{
			if (receiptValidated != null) receiptValidated();
		}
		else if (purchaseFailed != null) purchaseFailed("unpaid");
	}

	/// <summary>Restores nothing, or validates the receipt when paid.</summary>
	public static void RestoreTransactions()
	{
		if (paid && receiptValidated != null) receiptValidated();
	}
}
