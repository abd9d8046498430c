// Stand-in for the StoreKit billing service's event source: answers of the store, raised on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Raises the store's answers one frame after the request, as the native store calls back later.</summary>
public class StoreKitManager : MonoBehaviour
{
	static StoreKitManager instance;
	readonly List<Action> pending = new List<Action>();

	/// <summary>A purchase was paid: the product id.</summary>
	public static event Action<string> purchaseSuccessfulEvent;
	/// <summary>A purchase was cancelled: the reason.</summary>
	public static event Action<string> purchaseCancelledEvent;
	/// <summary>A purchase failed: the error.</summary>
	public static event Action<string> purchaseFailedEvent;
	/// <summary>The products asked for.</summary>
	public static event Action<List<StoreKitProduct>> productListReceivedEvent;

	/// <summary>The store's GameObject (created on first use, kept across scenes).</summary>
	public static StoreKitManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("StoreKitManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<StoreKitManager>();
			}
			return instance;
		}
	}

	internal void Answer(Action answer)
	{
		pending.Add(answer);
	}

	void Update()
	{
		Action[] answers = pending.ToArray();
		pending.Clear();
		foreach (Action answer in answers)
			answer();
	}

	internal void OnPurchaseSuccessful(string productId)
	{
		if (purchaseSuccessfulEvent != null)
			purchaseSuccessfulEvent(productId);
	}

	internal void OnPurchaseCancelled(string reason)
	{
		if (purchaseCancelledEvent != null)
			purchaseCancelledEvent(reason);
	}

	internal void OnPurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(error);
	}

	internal void OnProductListReceived(List<StoreKitProduct> products)
	{
		if (productListReceivedEvent != null)
			productListReceivedEvent(products);
	}
}
