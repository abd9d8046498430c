/*
 * Fills a coin store with one cloned protoBar per configured product, laid out by the attached
 * TableLayout, and runs purchases from their buy buttons. A click passes a connectivity check and
 * the isConfirmDialogPending guard, then starts a StoreKit purchase whose callbacks feed shared
 * success and error handlers. Success adds the product's coin value, hides the ad-free stickers
 * and records purchased coins. Store product listings overwrite each matching bar's product, price
 * text and name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using System.Text.RegularExpressions;

public class ProductBarContainer : MonoBehaviour
{
	public enum IAPMode { 
		StoreKit, 
		GoogleIAB
	}
	
	/// <summary>
	/// Only iPhoneTablePadding is serialized; initTablePadding is filled in Awake from the table's
	/// paddings, with z left at 0.
	/// </summary>
	[System.Serializable]
	public class BannerLayout
	{
		public Vector2 iPhoneTablePadding;
		
		[System.NonSerialized]
		public Vector3 initTablePadding;
	}
	
	/// <summary>
	/// The unescaped dot matches any one character, so "4.99" and "4,99" both match, as does a bare
	/// run of digits like "499".
	/// </summary>
	private const string EXTRACT_CURRENCY_REGEX = @"\d+.\d+";
	
	public ProductBar protoBar;
	public BannerLayout bannerLayout = new BannerLayout();
	public List<Product> prods = new List<Product>();
	private List<ProductBar> productBars = new List<ProductBar>();
	private TableLayout table;
    private bool doInitIAP = true;
	private bool isConfirmDialogPending = false;
	private bool wasProductDataError = false;
	private IAPMode iapMode;
	public DialogWindow dialogWindow;
	public ProgressIndicator progressIndicator;
	
	public string[] currencyWhiteList;

	// Use this for initialization
	void Awake()
	{
		table = GetComponent<TableLayout>();
		bannerLayout.initTablePadding = new Vector2(table.horizontalPadding, table.verticalPadding);
	}
	
	void Start()
	{    
		Initialize();
	}
	
	/// <summary>
	/// Each call appends one bar per product to productBars without clearing it, then re-lays out
	/// the table.
	/// </summary>
	public void Initialize()
	{
        for (int i = 0; i < prods.Count; i++)
		{
			ProductBar instance = Instantiate(protoBar) as ProductBar;
			instance.name = "ProductBar_" + i;
			instance.transform.parent = transform;
			instance.Initialize(prods[i]);
			productBars.Add(instance);
		}
		table.Refresh();
	}
	
	public List<string> GetAllProductNames()
	{
		List<string> ret = new List<string>();
		
		foreach (var bar in productBars)
		{
			ret.Add(bar.product.ID);
		}
		
		return ret;
	}
	
	/// <summary>
	/// Loads before adding so the sum builds on the saved count, e.g. 50 saved plus 100 gives 150,
	/// then saves and activates the coin-store menu.
	/// </summary>
	private void AddCoins(int coinsToAdd)
	{
		CoinsDB playerCoins = CoinsDB.getInstance();
        playerCoins.load();
        playerCoins.CoinCount = playerCoins.CoinCount + coinsToAdd;
        playerCoins.save();
		
		MenuHandler.Instance.coinStoreMenu.Activate();
	}
	
	/// <summary>
	/// Keeps the full string only when every character outside the matched number is whitelisted:
	/// "$4.99" returns "$4.99" if "$" is listed and "4.99" if not. With no match the empty Value
	/// makes IndexOf return 0, so the whole string is checked as sign, and one unlisted character
	/// returns an empty string, which gives a non-best-buy bar the no-price button.
	/// </summary>
	private string FilterCurrencySymbol(string fullPriceString, string[] symbolWhiteList)
	{
		string priceNoSignString = string.Empty;
		
		// extracts with price without sign (ex. "123.45")
		Regex reg = new Regex(EXTRACT_CURRENCY_REGEX);
		var match = reg.Match(fullPriceString);
		string priceWithCurrencySign = match.Value;

		int signStartIndx = fullPriceString.IndexOf(priceWithCurrencySign);
		string signString = (signStartIndx < 0) ? fullPriceString : fullPriceString.Remove(signStartIndx, priceWithCurrencySign.Length);
		
		bool signStringNotInWhiteList = false;
		foreach(char ch in signString)
		{
			if (!symbolWhiteList.Contains(ch.ToString())) {
				signStringNotInWhiteList = true;	
			}
		}
		
		priceNoSignString = (signStringNotInWhiteList) ? priceWithCurrencySign : fullPriceString;
		Debug.Log(priceNoSignString);
		
		return priceNoSignString;
	}
	
	public void InitAndroidIAB()
	{
    }
	
	public void InitiOSStoreKit()
	{
	}
	
	
	/// <summary>
	/// Only StoreKit mode starts a purchase, registering four callbacks; any other mode returns
	/// false at once. The caller ignores the result.
	/// </summary>
	private bool PurchaseProduct(string productID)
	{
		switch (iapMode)
		{
			case IAPMode.StoreKit:
				if (!StoreKitHandler.Instance.PurchaseProduct(
					    productID, 
			            new StoreKitHandler.IAPEvent(StoreKit_TransactionFinish), 
					    new StoreKitHandler.IAPEvent(StoreKit_TransactionError),
						new StoreKitHandler.IAPEvent(StoreKit_FailLoadProductInfo),
						new StoreKitHandler.IAPEvent(StoreKit_CancelTransaction)
					))
				{
					// A refused request clears the guard here; the progress indicator has not been
					// started yet, so AfterTransaction is not needed.
					dialogWindow.ShowDialog("There was an error with the transaction. Please try again!", DialogWindow.DialogButtons.OK);
					isConfirmDialogPending = false;
					return false;
				}
				BeforeTransaction();
				break;
			default:
				return false;
		}
		return true;
	}
	
	private void HandleTransactionSuccess(string productID)
	{
		AfterTransaction();
		Product prod = prods.Where(p => p.ID == productID)
			.FirstOrDefault(); // FirstOrDefault returns NULL if no result is made by the LINQ query
		
			
		if (prod == null)
		{
			Debug.LogError (string.Format("The product with ID {0} was not found among the list of products.", productID));
		}
		else
		{
			AddCoins (prod.Value);
		}
		
		// Runs even when the product ID was not found, so any reported success hides the stickers
		// and records purchased coins.
		RemoveAds();
	}
	
	private void HandleTransactionError(string error)
	{
		Debug.LogError (error);
		AfterTransaction();
		dialogWindow.ShowDialog("There was an error with the transaction. Please try again!", DialogWindow.DialogButtons.OK);
	}
		
	/// <summary>
	/// Common end of each transaction callback: releases the click guard so another purchase can
	/// start, and stops and hides the progress indicator.
	/// </summary>
	private void AfterTransaction()
	{
		isConfirmDialogPending = false;
		progressIndicator.StopIndication();
		progressIndicator.gameObject.SetActiveRecursively(false);
	}
		
	private void BeforeTransaction()
	{
		progressIndicator.gameObject.SetActiveRecursively(true);
		progressIndicator.StartIndication();
	}

	private void RemoveAds()
	{
		HideAdFreeStickers();
		if (!PurchasedCoins.Load())
		{
			PurchasedCoins.Save(true);
		}
		
	}
	
	private void HideAdFreeStickers()
	{
		foreach (var bar in productBars)
		{
			bar.adFreeSticker.SetActiveRecursively(false);
		}
	}
	
	private void IAB_OnTransactionSuccess(string productID)
	{
		Debug.Log("IAB Transaction success in productBarContainer");
		
		HandleTransactionSuccess(productID);
	}
	
	private void IAB_OnTransactionError(string error)
	{
		Debug.Log("IAB Transaction fail in productBarContainer");
		HandleTransactionError(error);
	}
	
	/// <summary>
	/// Matches the IAB inventory to bars by product ID; a bar with no match keeps its old product
	/// and sets wasProductDataError.
	/// </summary>
	private void IAB_InventoryFilled(List<Product> products)
	{
		foreach (ProductBar bar in productBars)
		{
			// finds the corresponding product
			Product prod = products.Where(p => p.ID == bar.product.ID)
				.FirstOrDefault(); // FirstOrDefault returns NULL if no result is made by the LINQ query
			
			if (prod != null)
			{
				bar.product = prod;
				bar.PriceText = FilterCurrencySymbol(prod.Price, currencyWhiteList);
				bar.nameLabel.Text = prod.Name;
			}
			else
			{
				wasProductDataError = true;
				
				Debug.Log ("Couldn't find the product " + bar.product.ID + ".");
			}
		}
	}
	
	/// <summary>
	/// After awarding coins, requests all product infos again by the bars' IDs and logs an event
	/// named "&lt;id&gt;_purchase".
	/// </summary>
	private void StoreKit_TransactionFinish(string productID)
	{
		HandleTransactionSuccess (productID);
		
		StoreKitHandler.Instance.GetAllProducts(GetAllProductNames());
		
		FlurryManager.LogEvent(productID + "_purchase");
	}
	
	private void StoreKit_FailLoadProductInfo(string error)
	{
		AfterTransaction();
		dialogWindow.ShowDialog("There was an error with the transaction. Please try again!", DialogWindow.DialogButtons.OK);	
	}
	
	private void StoreKit_CancelTransaction(string productID)
	{
		AfterTransaction();
		
		StoreKitHandler.Instance.GetAllProducts(GetAllProductNames());
	}
	
	private void StoreKit_TransactionError(string productID)
	{
		HandleTransactionError("[StoreKitHandler]: there was a transaction error with product " + productID);
	}
	
	private void StoreKit_OnLoadedAllProductInfos()
	{
	    foreach (ProductBar bar in productBars)
		{
			Product prod = StoreKitHandler.Instance.GetProductByID(bar.product.ID);
			
			if (prod != null)
			{
				bar.product = prod;
				bar.PriceText = FilterCurrencySymbol(prod.Price, currencyWhiteList); // not sure about this, maybe we shouldn't have this method
				bar.nameLabel.Text = prod.Name;
			}
			else
			{
				wasProductDataError = true;
				
				Debug.Log ("Couldn't update the product " + bar.product.ID + " from the Apple servers.");
			}
		}
	}
	
	/// <summary>
	/// Removes StoreKit_OnLoadedAllProductInfos from the StoreKitHandler event; the GoogleIAB case
	/// removes nothing.
	/// </summary>
	void OnDestroy()
	{
		switch (iapMode)
		{
			case IAPMode.StoreKit:
				StoreKitHandler.Instance.loadedAllProductInfos -= StoreKit_OnLoadedAllProductInfos;
				break;
		
			case IAPMode.GoogleIAB:
				
				break;
		}
	}
	
	/// <summary>
	/// Expects the button to be a direct child of a ProductBar, whose product ID is bought. The
	/// offline check runs before the guard, so it never leaves the guard set.
	/// </summary>
	public void BuyButtonClicked(BaseThreeStateButton btn)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			dialogWindow.ShowDialog("No Internet connection! Please make sure you connect to the Internet and try again!", DialogWindow.DialogButtons.OK);
			
			return;
		}
		
		if (isConfirmDialogPending) {
			return;	
		}
		
		// Set before the request so further clicks are dropped until a callback or a refused
		// request clears it.
		isConfirmDialogPending = true;
		ProductBar pbar = btn.transform.parent.gameObject.GetComponent<ProductBar>();
		PurchaseProduct(pbar.product.ID);
		
		FlurryManager.LogEvent(pbar.product.ID + "_click");
	}
}
