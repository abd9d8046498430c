using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One body part of the snail as the reference table (BodypartLoader) describes it: its kind, its part code,
/// its price in coins, its name, and the offsets it needs on particular bodies.
/// </summary>
public class SnailParts
{
	/// <summary>The part's name as the menus show it.</summary>
	public string name;

	/// <summary>The part's id within its kind (what the snail's PartCodes and the skins save hold).</summary>
	public int partcode;

	/// <summary>The price in coins; 0 for a free part.</summary>
	public int price;

	/// <summary>The kind of part.</summary>
	public SelectedPartMode snailpart;

	/// <summary>Local position offsets by body id.</summary>
	public Dictionary<int, Vector3> positionOffset = new Dictionary<int, Vector3>();

	/// <summary>Local rotation offsets by body id.</summary>
	public Dictionary<int, Quaternion> rotationOffset = new Dictionary<int, Quaternion>();

	/// <summary>Local scales by body id.</summary>
	public Dictionary<int, Vector3> scaleOffset = new Dictionary<int, Vector3>();
}
