/*
 * Keeps a pool of inactive copies of one prototype GameObject, built from a Resources path or from
 * a given object. Objects move between availableObjects and usedObjects. lendObject activates the
 * first available one, detaches it from its parent and marks it used. returnObject deactivates it
 * and puts it back under the pool parent. When the pool is empty, lending can grow it by one
 * clone, and if the prototype has been destroyed, fillObjectList rebuilds it from the resource or
 * from any surviving pooled object.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameObjectCache {
	/// <summary>
	/// Shared by all caches and bumped once per constructed cache and once per clone, so clone
	/// names differ across pools.
	/// </summary>
	private static int id = 0;
	
	private string name;
	private GameObject prototype;
	private GameObject candidate;
	private GameObject parent;
	private bool allowLendingIfAvailableObjectsIsEmpty = true;
	private List<GameObject> availableObjects = new List<GameObject>();
	private List<GameObject> usedObjects = new List<GameObject>();

	
	public int Count {
		get {
			return availableObjects.Count + usedObjects.Count;
		}
		// Setting only grows the pool: with 3 objects, Count = 5 clones 2 more, while Count = 2
		// removes nothing.
		set {
			fillObjectList(value);
		}
	}
	
	public GameObject ParentObject {
		// Only the prototype and the available objects are reparented; lent objects stay where the
		// caller put them. The value must not be null.
		set {
			parent = value;
			prototype.transform.parent = parent.transform;
			foreach (GameObject go in availableObjects) {
				go.transform.parent  = parent.transform;
			}
		}
	}
	
	public bool AllowLendingIfAvailableObjectsIsEmpty {
		get { return this.allowLendingIfAvailableObjectsIsEmpty; }
		set { this.allowLendingIfAvailableObjectsIsEmpty = value; }
	}

	public GameObjectCache(string resourceURI, int count = 0)
	{
		name = resourceURI;
		prototype = Object.Instantiate(Resources.Load(resourceURI)) as GameObject;
		prototype.name = this.name;
		prototype.SetActiveRecursively(false);
		this.setLayerRecursively(prototype, LayerMask.NameToLayer("Menu"));
		this.fillObjectList(count);
		GameObjectCache.id = GameObjectCache.id + 1;

	}
	
	public GameObjectCache(GameObject prototype, int count = 0)
	{
		name = prototype.name;
		this.prototype = prototype;
		this.prototype.SetActiveRecursively(false);
		this.setLayerRecursively(this.prototype, LayerMask.NameToLayer("Menu"));
		this.fillObjectList(count);
		GameObjectCache.id = GameObjectCache.id + 1;
	}
	
	/// <summary>
	/// Sets the layer on go and its direct children only; deeper descendants keep their layer.
	/// </summary>
	private void setLayerRecursively(GameObject go, int layer) {
		if ( go == null ) {
			return;
		}
		go.layer = layer;
		foreach ( Transform child in go.transform ) {
			child.gameObject.layer = layer;
		}
	}
	
	public GameObject lendObject() {
		try {
			if (this.availableObjects.Count > 0) {
				this.candidate = this.availableObjects[0];
				this.usedObjects.Add(this.candidate);
				this.candidate.SetActiveRecursively(true);
				this.availableObjects.Remove(this.candidate);
				this.candidate.transform.parent = null;
				return this.candidate;
			} else {
				if ( this.allowLendingIfAvailableObjectsIsEmpty ) {
					this.fillObjectList(this.Count + 1);
					return this.lendObject();
				}
				else {
					return null;
				}
			}
		} catch (MissingReferenceException) {
			this.availableObjects.Remove(candidate);
			return this.lendObject();
		}
	}
	
	public void returnObject(GameObject obj) {
		if ( obj == null ) {
			return;
		}
		// Objects this cache did not lend are ignored, so a double return cannot add a duplicate.
		if ( this.usedObjects.Remove(obj) ) {
			this.availableObjects.Add(obj);
			obj.SetActiveRecursively(false);
			if ( this.parent != null ) {
				obj.transform.parent = this.parent.transform;
			}
		}
	}

	private void fillObjectList(int maximum_number_of_objects)
	{
		while(this.Count < maximum_number_of_objects)
		{
			// The prototype can be destroyed from outside; it is then reloaded by name, or cloned
			// from a pooled object if the resource is gone.
			if ( this.prototype == null ) {
				Object source = Resources.Load(this.name);
				if ( source == null ) {
					source = this.findSurvivingObject();
				}
				this.prototype = Object.Instantiate(source) as GameObject;

			}
			GameObject created;
			created = Object.Instantiate(this.prototype) as GameObject;
			if ( this.parent != null ) {
				created.transform.parent = this.parent.transform;
			}
				
			created.name = "cachedObject_" + id;
			GameObjectCache.id++;
			created.SetActiveRecursively(false);
			this.availableObjects.Add(created);
		}
	}

	private GameObject findSurvivingObject() {
		foreach (GameObject go in this.availableObjects) {
			if ( go != null ) {
				return go;
			}
		}
		foreach (GameObject go in this.usedObjects) {
			if ( go != null ) {
				return go;
			}
		}
		return null;
	}

}
