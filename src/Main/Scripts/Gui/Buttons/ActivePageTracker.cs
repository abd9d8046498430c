/*
 * Builds a row of page-indicator buttons and marks which ones are lit. AddTracker instantiates the
 * prefab under this object, names it by its list index and adds a column to the TableLayout. The
 * TableLayout is fetched in Start, so AddTracker must run after Start. SetTrackerActive and
 * SetTrackerInactive switch buttons between Enabled and Disabled. Awake stores the starting scale
 * and position, which Activate restores.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using AssemblyCSharp;

/// <summary>
/// A gizmo that gives the player information about what page he/she is currently on.
/// </summary>
public class ActivePageTracker : MonoBehaviour
{
	public GameObject trackerPrefab;
	public List<ThreeStateUVButton>	trackers = new List<ThreeStateUVButton>();
	private List<ThreeStateUVButton> activeTrackers = new List<ThreeStateUVButton>();
	private TableLayout table;
	
	[Serializable]
	public class BannerLayout
	{
		public Vector3 iPhoneContainerScale;
		public float iPhoneContainerY;
		
		[NonSerialized]
		public Vector3 initContainerScale;
		[NonSerialized]
		public Vector3 initContainerPos;
	}
	
	public BannerLayout bannerLayout = new BannerLayout();
	
	void Awake()
	{
		// save initial values to restore on activate.
		bannerLayout.initContainerScale = transform.localScale;
		bannerLayout.initContainerPos = transform.localPosition;
	}
	
	// Use this for initialization
	void Start ()
	{
		table = GetComponent<TableLayout>();
	}
	
	// Call from active page to fix layout for device.
	public void Activate()
	{
		transform.localScale = bannerLayout.initContainerScale;
		transform.localPosition = bannerLayout.initContainerPos;
	}
	
	public void AddTracker()
	{
		GameObject obj = GameObject.Instantiate(trackerPrefab) as GameObject;
		ThreeStateUVButton button = obj.GetComponent<ThreeStateUVButton>();
		button.transform.parent = transform;
		trackers.Add(button);
		// The name is the button's index in trackers, so the third tracker added is named "2".
		button.name = trackers.IndexOf(button).ToString();
		table.columns++;	
		table.Refresh();
	}
	
	public void SetTrackerActive(int index, bool doUnsetOthers)
	{	
		if (doUnsetOthers)
		{
			// This loop only disables buttons recorded by SetTrackerActive. It leaves them in
			// activeTrackers, and only SetTrackerInactive removes entries.
			foreach(ThreeStateUVButton b in activeTrackers)
			{
				b.ButtonState = ButtonState.Disabled;
			}	
		}
		
		trackers[index].ButtonState = ButtonState.Enabled;
		activeTrackers.Add(trackers[index]);
	}

	public void SetTrackerInactive(int index)
	{
		trackers[index].ButtonState = ButtonState.Disabled;
		activeTrackers.Remove(trackers[index]);
	}
}
