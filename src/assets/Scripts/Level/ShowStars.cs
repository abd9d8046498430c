/*
 * Shows a row of stars as a rating: the first starMax stars are shown, the first count of them
 * filled and the rest empty, and any beyond starMax are hidden.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using AssemblyCSharp;

public class ShowStars : MonoBehaviour
{
	public List<GameObject> stars;
	public ShowStars.StarAtlas starAtlas;
	
	/// <summary>
	/// E.g. with five stars, count 2 and starMax 3, stars 1–2 are filled, 3 is empty and 4–5 are
	/// hidden; a count above the list length is clamped.
	/// </summary>
	public void setStars(int count, int starMax) {
		if (count > stars.Count) {
			count = stars.Count;
		}
		
		int curCount = 1;
		
		foreach (GameObject star in stars) {
			if (curCount <= starMax) {
				star.active = true;
				if (curCount <= count) {
					star.GetComponent<UVSetter>().SetUVs(starAtlas.hasImage);
				}
				else {
					star.GetComponent<UVSetter>().SetUVs(starAtlas.notHasImage);
				}
			}
			else {
				star.active = false;
			}
			
			++curCount;
		}
	}
	
	public void setStarsInactive() {
		foreach (GameObject star in stars) {
			star.active = false;
		}
	}
	
	[System.Serializable]
	public class StarAtlas {
		public UVUtils.AtlasImagePosition notHasImage;
		public UVUtils.AtlasImagePosition hasImage;
	}
}
