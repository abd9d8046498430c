using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's wrapper over the StoreKit billing plugin: buys one product at a time and hands the store's answer to
/// the caller's callbacks; keeps the product details the store sent.
/// </summary>
public class StoreKitHandler
{
	/// <summary>A store answer about a product (its id, or an error text).</summary>
	public delegate void IAPEvent(string productID);

	/// <summary>Raised when the store has sent the details of the products asked for.</summary>
	public delegate void LoadedAllProductInfos();

	private static StoreKitHandler instance;

	private Dictionary<string, Product> products = new Dictionary<string, Product>();
	private string pendingProductID;
	private IAPEvent onFinish;
	private IAPEvent onError;
	private IAPEvent onFailLoad;
	private IAPEvent onCancel;

	/// <summary>Raised when the store has sent the product details.</summary>
	public event LoadedAllProductInfos loadedAllProductInfos;

	/// <summary>The one handler, listening to the store from its first use.</summary>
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

	/// <summary>
	/// Starts buying the product; the outcome comes later through one of the callbacks. False (nothing started) when
	/// the device cannot pay or another purchase is still open.
	/// </summary>
	public bool PurchaseProduct(string productID, IAPEvent finish, IAPEvent error, IAPEvent failLoad, IAPEvent cancel)
	{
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

	/// <summary>Asks the store for the details of the products; <see cref="loadedAllProductInfos"/> tells when they arrived.</summary>
	public void GetAllProducts(List<string> productIDs)
	{
		StoreKitBinding.requestProductData(productIDs.ToArray());
	}

	/// <summary>The details the store sent for the product, or null.</summary>
	public Product GetProductByID(string productID)
	{
		Product product;
		return products.TryGetValue(productID, out product) ? product : null;
	}

	/// <summary>Ends the pending purchase and hands its product to the callback that answers it.</summary>
	private void Answer(IAPEvent callback, string productID)
	{
		pendingProductID = null;
		onFinish = onError = onFailLoad = onCancel = null;
		if (callback != null)
			callback(productID);
	}

	private void OnPurchaseSuccessful(string productID)
	{
		if (pendingProductID == null)
			return;
		Answer(onFinish, productID);
	}

	private void OnPurchaseCancelled(string reason)
	{
		if (pendingProductID == null)
			return;
		Debug.Log("[StoreKitHandler] purchase cancelled: " + reason);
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
			products[p.productIdentifier] = new Product(p.productIdentifier, p.title, p.formattedPrice);
		}
		if (loadedAllProductInfos != null)
			loadedAllProductInfos();
	}
}
