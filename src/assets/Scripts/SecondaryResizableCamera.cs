/*
 * Keeps this camera's enabled state in step with a primary camera, and each time it becomes
 * enabled restores its starting orthographic size and position along with the saved scale and Y
 * position of each listed item. Start records those starting values.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class SecondaryResizableCamera : MonoBehaviour
{
    [System.Serializable]
    public class PreserveScale
    {
        /// <summary>
        /// Runtime-only state filled in by Start; only item is serialized.
        /// </summary>
        [System.NonSerialized]
        public bool isScaled;
        [System.NonSerialized]
        public Vector3 originalScale;
        [System.NonSerialized]
        public float originalYPos;
        public Transform item;
    }

	public Camera primaryCamera;

    public float bannerCameraSize;
    public float bannerYPosition;
    public List<PreserveScale> ignoreScaling = new List<PreserveScale>();
    private float initCameraSize;
    private Vector3 initPosition;

	// Use this for initialization
	void Start ()
	{
        initCameraSize = camera.orthographicSize;
        initPosition = transform.localPosition;
		if(primaryCamera == null)
			Debug.LogError("Couldn't find the primary camera!");

        // Each entry needs a non-null item, and SetCameraSize restores these values, so it must
        // not run before Start.
        foreach (PreserveScale ps in ignoreScaling)
        {
            ps.originalScale = ps.item.localScale;
            ps.originalYPos = ps.item.localPosition.y;
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (primaryCamera.enabled != camera.enabled)
		{
		    camera.enabled = primaryCamera.enabled;
            if (camera.enabled)
            {
                SetCameraSize();
            }
		}
	    
	}

    public void SetCameraSize()
    {
        transform.localPosition = initPosition;
        camera.orthographicSize = initCameraSize;
        foreach (PreserveScale ps in ignoreScaling)
        {
            ps.item.localPosition = new Vector3(ps.item.localPosition.x, ps.originalYPos, ps.item.localPosition.z);
            ps.item.localScale = ps.originalScale;
            ps.isScaled = false;
        }
    }
}
