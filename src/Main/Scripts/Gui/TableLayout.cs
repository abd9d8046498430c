using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Arranges items in a grid under this transform: left to right in rows of <see cref="columns"/>, rows downwards,
/// one <see cref="horizontalPadding"/> and <see cref="verticalPadding"/> apart, the first item at the local origin.
/// The items are <see cref="tableItems"/>, or the children when that list is empty. Each placed item gets the message
/// OnPositioningInTable with its local position (so it may animate itself there).
/// </summary>
public class TableLayout : MonoBehaviour
{
	public int columns = 1;
	public float horizontalPadding = 1f;
	public float verticalPadding = 1f;

	/// <summary>
	/// Seconds between placing one item and the next (0: all at once).
	/// </summary>
	public float positioningDelay = 0f;

	/// <summary>
	/// The items in table order (the children are used when it is empty).
	/// </summary>
	public List<Transform> tableItems = new List<Transform>();

	/// <summary>
	/// True while the items are still being placed one by one.
	/// </summary>
	public bool isRefreshing { get; private set; }

	/// <summary>
	/// Places every item in its cell.
	/// </summary>
	public void Refresh()
	{
		StopAllCoroutines();
		isRefreshing = true;
		if (positioningDelay > 0f && gameObject.activeInHierarchy)
		{
			StartCoroutine(PositionItems());
		}
		else
		{
			IEnumerator placing = PositionItems();
			while (placing.MoveNext())
			{
			}
		}
	}

	/// <summary>
	/// Forgets the items and stops placing them.
	/// </summary>
	public void Reset()
	{
		StopAllCoroutines();
		isRefreshing = false;
		tableItems.Clear();
	}

	/// <summary>
	/// Forgets the items.
	/// </summary>
	public void Clear()
	{
		tableItems.Clear();
	}

	private IEnumerator PositionItems()
	{
		List<Transform> items = new List<Transform>(tableItems);
		if (items.Count == 0)
		{
			foreach (Transform child in transform)
			{
				items.Add(child);
			}
		}
		int columnCount = columns > 0 ? columns : 1;
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i] == null)
			{
				continue;
			}
			Vector3 position = new Vector3((i % columnCount) * horizontalPadding, -(i / columnCount) * verticalPadding, items[i].localPosition.z);
			items[i].localPosition = position;
			items[i].SendMessage("OnPositioningInTable", position, SendMessageOptions.DontRequireReceiver);
			if (positioningDelay > 0f && i < items.Count - 1)
			{
				yield return new WaitForSeconds(positioningDelay);
			}
		}
		isRefreshing = false;
	}
}
