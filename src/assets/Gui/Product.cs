using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// An in-app-purchase product of the coin store: the store's id, the name and price shown, its icon in the atlas,
/// whether it is the best buy, and how many coins it gives.
/// </summary>
[System.Serializable]
public class Product
{
	[SerializeField]
	private string id;
	[SerializeField]
	private string name;
	[SerializeField]
	private string price;
	[SerializeField]
	private UVUtils.AtlasImagePosition icon = new UVUtils.AtlasImagePosition();
	[SerializeField]
	private bool isBestBuy;
	[SerializeField]
	private int value;

	public Product()
	{
	}

	/// <summary>A product as the store describes it (id, name and price text).</summary>
	public Product(string id, string name, string price)
	{
		this.id = id;
		this.name = name;
		this.price = price;
	}

	/// <summary>A product of the store's inspector list.</summary>
	public Product(string id, string name, string price, int value, bool isBestBuy)
		: this(id, name, price)
	{
		this.value = value;
		this.isBestBuy = isBestBuy;
	}

	public string ID { get { return id; } }

	public string Name { get { return name; } }

	public string Price { get { return price; } }

	public UVUtils.AtlasImagePosition Icon { get { return icon; } }

	public bool IsBestBuy { get { return isBestBuy; } }

	/// <summary>The coins the product gives.</summary>
	public int Value { get { return value; } }
}
