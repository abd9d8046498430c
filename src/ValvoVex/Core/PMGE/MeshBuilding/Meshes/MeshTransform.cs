/*
 * Bundles position, scale and rotation, converting Euler angles in degrees to a quaternion when
 * built.
 */
using UnityEngine;

public struct MeshTransform {
		public Vector3 position;
		public Vector3 scale;
		public Quaternion rotation;
	
	public MeshTransform(Vector3 position, Vector3 rotation, Vector3 scale){
		this.position = position;
		this.scale = scale;
		this.rotation = Quaternion.Euler(rotation);
	}
}
