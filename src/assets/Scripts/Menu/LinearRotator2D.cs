/*
 * Spins its object about the local Y axis at rotationsPerMinute times 6 degrees per second (10 rpm
 * gives 60° per second) while manualStart is set or StartRotation was called last.
 */
using UnityEngine;


public class LinearRotator2D : MonoBehaviour {
	
	
	public bool manualStart = false;
	public float rotationsPerMinute;
	
	private bool doRotate = false;
	
	// Update is called once per frame
	void Update () {
		if (manualStart == true || doRotate == true)
		{
			transform.Rotate(new Vector3(0, 6.0f*rotationsPerMinute * Time.deltaTime, 0));
		}
	}
	
	public void StartRotation()
	{
		doRotate = true;
	}
	
	public void StopRotation()
	{
		doRotate = false;
	}
	
}
