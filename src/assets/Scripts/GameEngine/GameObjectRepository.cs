using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This singleton class provides an GameObject repository with object pools.
/// </summary>
public class GameObjectRepository {
    private static GameObjectRepository singleton_instance;

    private GameObject _repository;

    private GameObjectRepository() {

    }

    /// <summary>
    /// Static, so pools are shared by every caller. Keys are the names passed to initObjects or
    /// lendObject.
    /// </summary>
    private static Dictionary<String, GameObjectCache> repository = new Dictionary<string, GameObjectCache>();

    /// <summary>
    /// Gets the instance of the GameObject repository.
    /// </summary>
    /// <returns>The instance of the GameObject repository.</returns>
    public static GameObjectRepository getInstance() {
        if (GameObjectRepository.singleton_instance == null) {
            GameObjectRepository.singleton_instance = new GameObjectRepository();
        }
    return GameObjectRepository.singleton_instance;
    }
    
    
/// <summary>
/// Initialises the object with name <paramref name="name"/> with <paramref name="count"/> objects and sets its object pools parent object to the invisible repository object.<remarks>The <paramref name="name"/> must be the path to the resource starting in the "Prefabs" folder.</remarks>
/// </summary>
/// <param name="name">The path to the prefab starting in the "Prefabs" folder.</param>
/// <param name="count">The initial number of object instantiated in the pool.</param>
    public void initObjects(String name, int count) {
        // For an existing pool, count can only raise its size.
        if (repository.ContainsKey(name)) {
            repository[name].Count = count;
        }
        else {
            // The implicit bool check also catches a repository object that Unity has destroyed
            // while the C# reference is still set.
            if (this._repository == null || !this._repository) {
                singleton_instance.createRepoGameObject();
            }
            repository.Add(name, new GameObjectCache(name, count) {
                ParentObject = this._repository
            });
        }
    }

/// <summary>
/// Initialises the specified object with the name <paramref name="name"/> with <paramref name="count"/> objects and sets the parent of the pools object to the invisible repository object.
/// </summary>
/// <param name="name">The prefab name.</param>
/// <param name="obj">The prefab.</param>
/// <param name="count">The initial number of object instantiated in the pool.</param>
    public void initObjects(String name, GameObject obj, int count) {
       
        // An existing pool keeps its original prototype. Here obj is ignored and count can only
        // raise the size.
        if (repository.ContainsKey(name)) {
            repository[name].Count = count;
        }
        else {
            if (this._repository == null || !this._repository) {
                singleton_instance.createRepoGameObject();
            }
            repository.Add(name, new GameObjectCache(obj, count) {
                ParentObject = this._repository
            });
        }
    }

    /// <summary>
    /// Lends the object with name <paramref name="name"/>, where <paramref name="name"/> is the reference key you used when initialising the object pools.
    /// If the current instance of the object pool with name <paramref name="name"/> has no more instances in the pool
    /// the method <c>GameObjectCache.AllowLendingIfAvailableObjectsIsEmpty</c> decides if more objects are instantiated for the pool
    /// or <c>null</c> is returned when we have reached the maximum number of instances in the pool.
    /// </summary>
    /// <param name="name">The reference key of the object you used when initialising the object pool.</param>
    /// <returns>A GameObject from the specified object pool.</returns>
    public GameObject lendObject(String name) {
        // Lending and returning serialise on the singleton instance.
        lock (this) {
            GameObject obj = null;
            if (repository.ContainsKey(name)) {
                obj = repository[name].lendObject();
            } else {
                // An unknown name is treated as a resource path. A pool of one is created, and the
                // recursive call lends from it.
                initObjects(name, 1);
                obj = this.lendObject(name);
            }
            
            try {
                // Registers the lent object under its pool name. A duplicate registration or a
                // missing controller does not stop the lend.
                RaceController.getGlobalReference().DisposableGameObjects.Add(obj, name);
            } catch (ArgumentException) {
                // catch exceptions, where an instantiated GameObject has been added to the "DisposableGameObjects" list.
            } catch (NullReferenceException) {
            	// catch exceptions, where RaceController.getGlobalReference() doesn't return anything.
            }
            return obj;
        }

    }


    /// <summary>
    /// Returns the instance of the GameObject <paramref name="obj"/> back to the object pool with name <paramref name="name"/> <remarks>The <paramref name="name"/> is your reference key to the object pool in the repository.</remarks>.
    /// </summary>
    /// <param name="name">The reference key to the object pool in the repository.</param>
    /// <param name="obj">The reference to the instance returned.</param>
    public void returnObject(String name, GameObject obj) {
        lock (this) {
            // Prefixing with string.Empty turns a null name into an empty string, so ContainsKey
            // does not throw.
            if (repository.ContainsKey(string.Empty + name)) {
                repository[name].returnObject(obj);
            } else {
                // Objects from an unknown pool are destroyed rather than kept.
                UnityEngine.Object.Destroy(obj);
                Debug.LogWarning(string.Format("The object {0} is not maintained by this repository! ({1})", obj, name));
            }
        }
    }

/// <summary>
/// Prints the keys of object pools in this repository to the console in debug run.
/// </summary>
    public void debug_dumpKeysToConsole() {
        foreach (String s in repository.Keys) {
            Debug.Log(s);
        }
    }

    /// <summary>
    /// Creates the parent only when it is missing or destroyed. Every pool is then reattached, so
    /// pools whose parent was destroyed get the new one.
    /// </summary>
    void createRepoGameObject() {
        if (!this._repository) {
            this._repository = new GameObject();
            this._repository.name = "GameObjectRepository";
            this._repository.layer = 9;
        }
        foreach (GameObjectCache gameObjectCache in repository.Values) {
            gameObjectCache.ParentObject = this._repository;
        }
    }
}
