using UnityEngine;

public class RotateObject : MonoBehaviour {

	public Vector3 Rotation;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 euler = transform.localRotation.eulerAngles;
		
		float newx = euler.x+Rotation.x*Time.deltaTime;
		float newy = euler.y+Rotation.y*Time.deltaTime;
		float newz = euler.z+Rotation.z*Time.deltaTime;

		transform.localRotation = Quaternion.Euler(newx,newy,newz);
	}
}
