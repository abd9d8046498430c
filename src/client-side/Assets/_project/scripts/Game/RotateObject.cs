/*
 * Spins its object every frame by Rotation degrees per second around each local axis, starting
 * from its rotation at Start.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

	public Vector3 Rotation;

	/// <summary>
	/// Angles build up here instead of being read back from the transform, because eulerAngles
	/// taken from a quaternion may come back normalised to other values.
	/// </summary>
	private Vector3 accumulatedEuler;

	void Start () {
		accumulatedEuler = transform.localRotation.eulerAngles;
	
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 euler = accumulatedEuler;
		
		float newx = euler.x+Rotation.x*Time.deltaTime;
		float newy = euler.y+Rotation.y*Time.deltaTime;
		float newz = euler.z+Rotation.z*Time.deltaTime;

		accumulatedEuler = new Vector3(newx,newy,newz);
		transform.localRotation = Quaternion.Euler(newx,newy,newz);
	}
}
