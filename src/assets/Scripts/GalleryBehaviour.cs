/*
 * Shows one picture plane at a time: Start hides the renderers of every plane and shows
 * selectedIndex if it is in range, and ShowPicture hides the current plane before showing the
 * requested one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GalleryBehaviour : MonoBehaviour {
	
	private List<GameObject> planes;
	public GameObject[] initialplanes;
	public int selectedIndex;

	// Use this for initialization
	void Start () 
	{
		planes = new List<GameObject>(initialplanes);
		
		foreach(GameObject plane in planes)
		{
			SetPlaneVisibility(plane, false);
		}
		
		if (0 <= selectedIndex && selectedIndex < planes.Count)
		{
			ShowPicture(selectedIndex);
		}
	}
	
	void SetPlaneVisibility(GameObject p, bool visible)
	{
		Renderer[] comps = p.GetComponentsInChildren<Renderer>();
		
		for (int i = 0; i < comps.Length; i++)
			comps[i].enabled = visible;
	}
	
	public void ShowPicture(int i)
	{
		// Out-of-range indices are ignored and leave selectedIndex unchanged.
		if (0 <= i && i < planes.Count)
		{
			if (0 <= selectedIndex && selectedIndex < planes.Count)
				SetPlaneVisibility(planes[selectedIndex], false);
			SetPlaneVisibility(planes[i], true);
		
			selectedIndex = i;
		}
	}
	
}
