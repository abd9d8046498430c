using UnityEngine;

[RequireComponent(typeof(Camera))]
public class SecondaryCamera : MonoBehaviour
{

	public Camera primaryCamera;

	// Use this for initialization
	void Start ()
	{
		if(primaryCamera == null)
			Debug.LogError("Couldn't find the primary camera!");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Keeps this camera enabled exactly when the primary camera is, checked every frame.
		if(primaryCamera.enabled != camera.enabled)
		{
			camera.enabled = primaryCamera.enabled;
		}
	}
}
