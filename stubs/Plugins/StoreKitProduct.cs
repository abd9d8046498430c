// Stand-in for the StoreKit billing service's product record.
/// <summary>A product as the store describes it.</summary>
public class StoreKitProduct
{
	public string productIdentifier;
	public string title;
	public string description;
	public string price;
	public string formattedPrice;
}
