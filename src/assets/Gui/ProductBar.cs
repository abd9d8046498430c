/*
 * Displays one purchasable product as a row: Initialize copies the product's icon, name and price
 * into labels and picks the buy button's normal and clicked atlas images. Best-buy products start
 * a coroutine that alternates the button between the best-buy and pricey images every
 * bestBuySwitchTime seconds, showing the price text only in the pricey phase. Other products get a
 * button variant chosen by whether price text is present, and setting PriceText later re-picks it.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using System.Collections.Generic;

public class ProductBar : MonoBehaviour
{
	public enum BestBuyMode
	{
		BestBuy,
		Pricey
	}
	
	private string priceText;
	public Product product;
	public UVSetter coinIcon;
	public TLabel nameLabel;
	public TLabel priceLabel;
	public ThreeStateUVButton buyButton;
	
	public GameObject adFreeSticker;
	
	/// <summary>
	/// Setting this needs product assigned first, since it reads product.IsBestBuy; for best-buy
	/// bars the label is left to the coroutine, which shows the stored text on its next pricey
	/// phase.
	/// </summary>
	public string PriceText
	{
		get {
			return priceText;
		}
		set {
			priceText = value;
			if (!product.IsBestBuy)
			{
				priceLabel.Text = priceText;
				SetNonBestBuyButton();
			}
		}
	}
	
	public UVUtils.AtlasImagePosition buyButtonWithPrice_normal;
	public UVUtils.AtlasImagePosition buyButtonWithPrice_clicked;
	public UVUtils.AtlasImagePosition buyButtonNoPrice_normal;
	public UVUtils.AtlasImagePosition buyButtonNoPrice_clicked;
	
	public UVUtils.AtlasImagePosition bestBuyButton_normal;
	public UVUtils.AtlasImagePosition bestBuyButton_clicked;
	
	public UVUtils.AtlasImagePosition bestBuyButton_pricey;
	public UVUtils.AtlasImagePosition bestBuyButton_priceyClicked;
	
	public float bestBuySwitchTime;
	
	// Use this for initialization
	void Start () {
		// The container names each instance uniquely, so the first bar gets the render id
		// "ProductBar_0_Font".
		priceLabel.MeshBuilderRenderId = name + "_Font";
	}
	
	public void Initialize(Product prod)
	{
		product = prod;

		coinIcon.SetUVs(prod.Icon);
		
		nameLabel.Text = prod.Name;
		// Assigned after product so the PriceText setter can check IsBestBuy.
		PriceText = prod.Price.ToString();
		
		if (prod.IsBestBuy)
		{
			buyButton.normalImage = bestBuyButton_normal;
			buyButton.clickedImage = bestBuyButton_clicked;
			buyButton.Refresh();
			StartCoroutine(SwitchBestBuyModes());
		}
		else
		{
			SetNonBestBuyButton();	
		}
		
		adFreeSticker.active = false;
	}
	
	private BestBuyMode bestBuyMode;
	
	/// <summary>
	/// bestBuyMode starts at its default BestBuy, so the first pass switches at once to the pricey
	/// image with the price shown; the loop has no exit and runs until the coroutine is stopped.
	/// </summary>
	private IEnumerator SwitchBestBuyModes()
	{
		
		while (true)
		{
			
			switch(bestBuyMode)
			{
			case BestBuyMode.BestBuy:
				bestBuyMode = BestBuyMode.Pricey;
				priceLabel.Text = priceText;
				buyButton.normalImage = bestBuyButton_pricey;
				buyButton.clickedImage = bestBuyButton_priceyClicked;
				break;
			
			case BestBuyMode.Pricey:
				bestBuyMode = BestBuyMode.BestBuy;
				priceLabel.Text = string.Empty;
				buyButton.normalImage = bestBuyButton_normal;
				buyButton.clickedImage = bestBuyButton_clicked;
				break;
			}
			
			
			buyButton.Refresh();
			yield return new WaitForSeconds(bestBuySwitchTime);
		}
		
	}
	
	private void SetNonBestBuyButton()
	{
		if (string.IsNullOrEmpty(PriceText)) { // show dollars on the buy button
			buyButton.normalImage = buyButtonNoPrice_normal;
			buyButton.clickedImage = buyButtonNoPrice_clicked;
		} else { // show the price on the button
			buyButton.normalImage = buyButtonWithPrice_normal;
			buyButton.clickedImage = buyButtonWithPrice_clicked;
		}
		buyButton.Refresh();
	}
}
