/*
 * Serializable store item holding an id, a name, a price kept as display text, an atlas icon
 * position, a best-buy flag and an int value. The fields are private and exposed through
 * getter-only properties, so code outside the class cannot change them after construction.
 */
using UnityEngine;
using AssemblyCSharp;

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

	/// <summary>
	/// This form leaves value at 0, isBestBuy false and icon as a fresh, empty position.
	/// StoreKitHandler builds products this way.
	/// </summary>
	public Product(string id, string name, string price)
	{
		this.id = id;
		this.name = name;
		this.price = price;
	}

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
	public int Value { get { return value; } }
}
