// Stand-in for the StoreKit billing service (the native iOS StoreKit plugin): no purchase is ever paid unless a test says so.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store: product requests and purchases, answered a frame later through <see cref="StoreKitManager"/>'s events.
/// A purchase is answered as cancelled (unpaid); product requests find no product (the store cannot be reached).
/// Only a test's own call to <see cref="PayNextPurchase"/> makes the next purchase succeed.
/// </summary>
public static class StoreKitBinding
{
	static bool payNext;

	/// <summary>The product ids asked to buy, in order.</summary>
	public static readonly List<string> Purchases = new List<string>();

	/// <summary>Whether the device may make payments.</summary>
	public static bool canMakePayments()
	{
		return true;
	}

	/// <summary>Asks the store for the products; answered by productListReceivedEvent (empty).</summary>
	public static void requestProductData(string[] productIdentifiers)
	{
		StoreKitManager.Instance.Answer(() => StoreKitManager.Instance.OnProductListReceived(new List<StoreKitProduct>()));
	}

	/// <summary>Asks the store to buy <paramref name="quantity"/> of the product; answered by purchaseCancelledEvent,
	/// or by purchaseSuccessfulEvent after a test's PayNextPurchase.</summary>
	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		Purchases.Add(productIdentifier);
		bool paid = payNext;
		payNext = false;
		StoreKitManager.Instance.Answer(() =>
		{
			if (paid)
				StoreKitManager.Instance.OnPurchaseSuccessful(productIdentifier);
			else
				StoreKitManager.Instance.OnPurchaseCancelled("unpaid: " + productIdentifier);
		});
	}

	/// <summary>For tests only: the next purchase is paid.</summary>
	public static void PayNextPurchase()
	{
		payNext = true;
	}

	/// <summary>Forgets the purchases and the test's setting.</summary>
	public static void Reset()
	{
		payNext = false;
		Purchases.Clear();
	}
}
