/*
 * Holds a mesh's raw arrays in a struct whose copies share the same arrays, which is why
 * getTransformedMesh and Clone allocate fresh arrays first. createPlane builds the unit quad that
 * TCharacter uses. getTransformedMesh returns a copy with its vertices and normals moved by a
 * MeshTransform.
 */
using System;
using UnityEngine;

public struct MeshData : ICloneable {
	#region Constants
	const float DEFAULT_PLANE_SCALE = 1f;
	#endregion

	#region Properties
	public Vector3[] vertexes;
	public Vector3[] normals;
	public Vector2[] uvs;
	public int[] triangleIndices;
	public Color[] vertexColors;
	#endregion
	
	#region Methods
	public MeshData getTransformedMesh(MeshTransform t){
		MeshData outMesh;
		outMesh = new MeshData();

			
		// Each present array gets its own copy, so transforming the result cannot alter this mesh;
		// a null array stays null.
		if(vertexes != null)
		{
			outMesh.vertexes = new Vector3[vertexes.Length];
			vertexes.CopyTo(outMesh.vertexes, 0);
		}
		
		if(normals != null)
		{
			outMesh.normals = new Vector3[normals.Length];
			normals.CopyTo(outMesh.normals, 0);
		}
		
		if(uvs != null)
		{
			outMesh.uvs = new Vector2[uvs.Length];
			uvs.CopyTo(outMesh.uvs, 0);
		}
		
		if(triangleIndices != null)
		{
			outMesh.triangleIndices = new int[triangleIndices.Length];
			triangleIndices.CopyTo(outMesh.triangleIndices, 0);
		}
		
		if(vertexColors != null)
		{
			outMesh.vertexColors = new Color[vertexColors.Length];
			vertexColors.CopyTo(outMesh.vertexColors, 0);
		}

		// UVs, triangle indexes and colors pass through unchanged, and only positions and normals
		// take the transform.
		outMesh.vertexes.applyTransform(t);
		
		outMesh.normals.applyTransform(t);
		return outMesh;
	}

	public static MeshData createPlane()
	{
		MeshData plane;
		plane = new MeshData();
		
		// We need four vertexes c,r,o,l
		plane.vertexes = new Vector3[4];
		plane.uvs = new Vector2[4];
		plane.normals = new Vector3[4];
		plane.vertexColors = new Color[4];
		
		// Vertex order is 0 top-left, 1 bottom-left, 2 top-right, 3 bottom-right of a 1 by 1
		// square in the XY plane, with its bottom-left corner at the origin.
		plane.vertexes[0] = new Vector3(0, DEFAULT_PLANE_SCALE, 0);
		plane.vertexes[1] = new Vector3(0, 0, 0);
		plane.vertexes[2] = new Vector3(DEFAULT_PLANE_SCALE, DEFAULT_PLANE_SCALE, 0);
		plane.vertexes[3] = new Vector3(DEFAULT_PLANE_SCALE, 0, 0);
		
        plane.uvs[0] = new Vector2(0, 1);
		plane.uvs[1] = new Vector2(0, 0);
		plane.uvs[2] = new Vector2(1, 1);
		plane.uvs[3] = new Vector2(1, 0);

		// Set Normals
		plane.normals[0] = new Vector3(0, 0, -1);
		plane.normals[1] = new Vector3(0, 0, -1);
		plane.normals[2] = new Vector3(0, 0, -1);
		plane.normals[3] = new Vector3(0, 0, -1);
		
		// Set Triangle Indices
		plane.triangleIndices = new int[] {1, 0, 2, 1, 2, 3};
		
		// Set the vertex color to white
		plane.vertexColors[0] = Color.white;
		plane.vertexColors[1] = Color.white;
		plane.vertexColors[2] = Color.white;
		plane.vertexColors[3] = Color.white;
		
		return plane;
	}
	
	public object Clone(){
		MeshData tempMeshData;
		tempMeshData = new MeshData();
		// Unlike getTransformedMesh, this requires vertexes, normals, uvs and triangleIndices to
		// be non-null; only vertexColors may be missing.
		tempMeshData.vertexes = new Vector3[this.vertexes.Length];
		tempMeshData.normals = new Vector3[this.normals.Length];
		tempMeshData.uvs = new Vector2[this.uvs.Length];
		tempMeshData.triangleIndices = new int[this.triangleIndices.Length];
		
		this.vertexes.CopyTo(tempMeshData.vertexes, 0);
		this.normals.CopyTo(tempMeshData.normals, 0);
		this.uvs.CopyTo(tempMeshData.uvs, 0);
		this.triangleIndices.CopyTo(tempMeshData.triangleIndices, 0);
		
		if(this.vertexColors != null)
		{
			tempMeshData.vertexColors = new Color[this.vertexColors.Length];
			this.vertexColors.CopyTo(tempMeshData.vertexColors, 0);
		}
		
		return tempMeshData;
	}
	#endregion
}
