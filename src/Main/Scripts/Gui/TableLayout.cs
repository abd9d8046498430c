/*
 * Refresh stops any pass still running and marks isRefreshing. It then runs PositionItems either
 * as a coroutine that waits positioningDelay between items, or at once when there is no delay or
 * the object is inactive. isRefreshing stays true until the last item is placed, and Reset clears
 * it along with the item list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Places the items (the children when tableItems is empty) left to right in rows of columns, rows downwards,
//and sends each one OnPositioningInTable with its local position.
public class TableLayout : MonoBehaviour
{
	public int columns = 1;
	public float horizontalPadding = 1f;
	public float verticalPadding = 1f;
	public float positioningDelay = 0f;
	public List<Transform> tableItems = new List<Transform>();

	public bool isRefreshing { get; private set; }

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
			// Draining the enumerator places every item in this call; any WaitForSeconds it yields
			// is skipped.
			while (placing.MoveNext())
			{
			}
		}
	}

	public void Reset()
	{
		StopAllCoroutines();
		isRefreshing = false;
		tableItems.Clear();
	}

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
		// A columns value of zero or less is treated as 1.
		int columnCount = columns > 0 ? columns : 1;
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i] == null)
			{
				continue;
			}
			// For example, with 3 columns and horizontalPadding 2, item 4 sits in column 1 of row
			// 1 at (2, -verticalPadding); a null item still takes up its slot.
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
