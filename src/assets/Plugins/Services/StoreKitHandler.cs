/*
 * Lazily created singleton wrapping StoreKit purchases and product lookups, with its constructor
 * subscribing to the StoreKitManager events. Only one purchase can be pending at a time.
 * PurchaseProduct stores the product id and four callbacks, and the first success, cancel or
 * failure event clears them all before calling the matching one. GetAllProducts requests product
 * data, and the reply fills the products map and raises loadedAllProductInfos.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreKitHandler
{
	public delegate void IAPEvent(string productID);
	public delegate void LoadedAllProductInfos();

	private static StoreKitHandler instance;

	private Dictionary<string, Product> products = new Dictionary<string, Product>();
	private string pendingProductID;
	private IAPEvent onFinish;
	private IAPEvent onError;
	private IAPEvent onFailLoad;
	private IAPEvent onCancel;

	public event LoadedAllProductInfos loadedAllProductInfos;

	public static StoreKitHandler Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new StoreKitHandler();
			}
			return instance;
		}
	}

	private StoreKitHandler()
	{
		StoreKitManager.purchaseSuccessfulEvent += OnPurchaseSuccessful;
		StoreKitManager.purchaseCancelledEvent += OnPurchaseCancelled;
		StoreKitManager.purchaseFailedEvent += OnPurchaseFailed;
		StoreKitManager.productListReceivedEvent += OnProductListReceived;
	}

	public bool PurchaseProduct(string productID, IAPEvent finish, IAPEvent error, IAPEvent failLoad, IAPEvent cancel)
	{
		// Returns false without storing anything when payments are unavailable or another purchase
		// is still pending, so no callback follows in that case.
		if (!StoreKitBinding.canMakePayments() || pendingProductID != null)
		{
			return false;
		}
		pendingProductID = productID;
		onFinish = finish;
		onError = error;
		onFailLoad = failLoad;
		onCancel = cancel;
		StoreKitBinding.purchaseProduct(productID, 1);
		return true;
	}

	public void GetAllProducts(List<string> productIDs)
	{
		StoreKitBinding.requestProductData(productIDs.ToArray());
	}

	public Product GetProductByID(string productID)
	{
		Product product;
		return products.TryGetValue(productID, out product) ? product : null;
	}

	private void Answer(IAPEvent callback, string productID)
	{
		// State is cleared before the callback runs, so a callback may start a new purchase right
		// away.
		pendingProductID = null;
		onFinish = onError = onFailLoad = onCancel = null;
		if (callback != null)
			callback(productID);
	}

	private void OnPurchaseSuccessful(string productID)
	{
		// Store events that arrive with no pending purchase are ignored.
		if (pendingProductID == null)
			return;
		Answer(onFinish, productID);
	}

	private void OnPurchaseCancelled(string reason)
	{
		if (pendingProductID == null)
			return;
		Debug.Log("[StoreKitHandler] purchase cancelled: " + reason);
		// Cancel and failure events carry a reason rather than an id, so the stored pending id is
		// passed on instead.
		Answer(onCancel, pendingProductID);
	}

	private void OnPurchaseFailed(string error)
	{
		if (pendingProductID == null)
			return;
		Debug.Log("[StoreKitHandler] purchase failed: " + error);
		Answer(onError, pendingProductID);
	}

	private void OnProductListReceived(List<StoreKitProduct> storeProducts)
	{
		foreach (StoreKitProduct p in storeProducts)
		{
			// Indexer assignment overwrites an earlier entry for the same id instead of throwing,
			// so a repeated product list refreshes the entries.
			products[p.productIdentifier] = new Product(p.productIdentifier, p.title, p.formattedPrice);
		}
		if (loadedAllProductInfos != null)
			loadedAllProductInfos();
	}
}
