/*
 * Merges the geometry of registered IManaged objects into one mesh, drawn by a MeshFilter and a
 * MeshRenderer that Awake adds to this GameObject. Registering, unregistering, or a managed object
 * raising OnMeshChanged only sets isChanged. The next Update then rebuilds the whole mesh once, so
 * several changes in one frame cost a single rebuild. A rebuild appends each object's arrays in
 * list order and shifts its triangle indexes past the vertices already gathered.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class MeshBuilder : MonoBehaviour
{
	#region Members

	public bool isChanged = false;
	private GameObject rootObject;
	
	private Mesh finalMesh;
	public Renderer finalRenderer;
	public MeshFilter finalMeshFilter;
	
	// The MeshBuilder only works with one material at a time
	private Material material;
	
	public Bounds meshBounds;
	

	private List<IManaged> managedObjects = new List<IManaged>();

	#endregion

	#region Properties

	public Material Material
	{
		set
		{
			material = value;
			// Needs finalRenderer, so it must be set after Awake has added the renderer.
			finalRenderer.material = material;
		}
	}

	public int RenderQueue
	{
		set
		{
			// Reading or writing goes through Renderer.material, which gives this renderer its own
			// material instance.
			finalRenderer.material.renderQueue = value;
		}
		get
		{
			return finalRenderer.material.renderQueue;
		}
	}

	#endregion

	#region Methods

	private void Awake()
	{
		rootObject = gameObject;
		
		finalMeshFilter = rootObject.AddComponent<MeshFilter>();
		finalMesh = new Mesh();
		finalMeshFilter.sharedMesh = finalMesh;
		
		finalRenderer = rootObject.AddComponent<MeshRenderer>();
	}
	
	private void Update()
	{
		// Recalculate the mesh (if necessary)
		if (isChanged)
		{
			rebuildFinalMesh();
			isChanged = false;
		}
	}

	public void manage(IManaged managedObject)
	{
		// A duplicate is rejected, so the handler is subscribed only once and the object's
		// geometry is not merged twice.
		if (!managedObjects.Contains(managedObject))
		{		
			managedObjects.Add(managedObject);
			managedObject.OnMeshChanged += OnMeshChanged;
			isChanged = true;
		}
		else
		{
			Debug.LogWarning("MeshBuilder already manages object. Ignoring.");
		}
	}

	public void unManage(IManaged managedObject)
	{
		if (managedObjects.Contains(managedObject))
		{
			managedObjects.Remove(managedObject);
			managedObject.OnMeshChanged -= OnMeshChanged;
			isChanged = true;
		}
		else
		{
			Debug.LogWarning("MeshBuilder does not contain object. Ignoring.");
		}
	}

	private void rebuildFinalMesh()
	{
		ArrayList aVertexes = new ArrayList();
		ArrayList aTriangleIndices = new ArrayList();
		ArrayList aUvs = new ArrayList();
		ArrayList aNormals = new ArrayList();
		ArrayList aVertexColors = new ArrayList();

		foreach (IManaged managedObject in managedObjects)
		{
			MeshData theMesh = managedObject.getMeshData();			
			int currentVertexCount = aVertexes.Count;

			// Vertexes - easy
			aVertexes.AddRange(theMesh.vertexes);
			aUvs.AddRange(theMesh.uvs);
			aNormals.AddRange(theMesh.normals);
			aVertexColors.AddRange(theMesh.vertexColors);

			// TriangleIndices - more complicated
			foreach (int index in theMesh.triangleIndices)
			{
				// For example, if the first object gave 4 vertices, a second plane's indexes 1, 0,
				// 2 become 5, 4, 6.
				aTriangleIndices.Add(index + currentVertexCount);
			}
		}
		
		finalMeshFilter.sharedMesh.Clear();
		finalMesh.Clear();

		// Vertices are assigned before triangles so the new indexes point into the new vertex
		// array. Each object must supply as many normals, uvs and colors as vertices to keep these
		// arrays aligned.
		finalMesh.vertices = aVertexes.ToArray().convertToVector3Array();
		finalMesh.normals = aNormals.ToArray().convertToVector3Array();
		finalMesh.uv = aUvs.ToArray().convertToVector2Array();
		finalMesh.triangles = aTriangleIndices.ToArray().convertToIntArray();
		finalMesh.colors = aVertexColors.ToArray().convertToColorArray();
		// Kept as a public copy of the rebuilt bounds for other code to read.
		meshBounds = finalMesh.bounds;
	
		finalRenderer.receiveShadows = false;
		finalRenderer.castShadows = false;
	}

	private void OnMeshChanged(object sender)
	{
		isChanged = true;
	}

	#endregion
}
