/*
 * Caches Material assets loaded from Resources, keyed by resource path, in a single lazily created
 * instance. initMaterial loads and stores a material once, and getMaterial returns it or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Material Repository Singleton Class.
/// </summary>
public class MaterialRepository {

    #region SINGLETON
    private MaterialRepository()
    {
        singleton_instance = this;
    }

    /// <summary>
    /// The constructor stores itself as the instance, so only the first call creates one.
    /// </summary>
    public static MaterialRepository getInstance()
    {
        if (MaterialRepository.singleton_instance == null)
            return new MaterialRepository();
        else
            return MaterialRepository.singleton_instance;
    }

    private static MaterialRepository singleton_instance;
    #endregion

    private Dictionary<String, Material> _repository = new Dictionary<String, Material>();

    public Material getMaterial(String mat_name)
    {
        // An entry that compares equal to null, as a destroyed Unity object does, is removed so
        // initMaterial can load that path again.
        if (_repository.ContainsKey(mat_name))
        {
            if (_repository[mat_name] != null)
            {
                return _repository[mat_name];
            }
            else
            {
                _repository.Remove(mat_name);
                return null; 
            }
        }
        else
        {
            return null; 
        }
    }

    /// <summary>
    /// Returns false when the path is already cached or the resource is missing or not a Material;
    /// getMaterial must be given the same path.
    /// </summary>
    public bool initMaterial(String resourceURL)
    {
        if (_repository.ContainsKey(resourceURL))
        {
            return false; // initialization error
        }
        else
        {
            Material prefab = Resources.Load(resourceURL) as Material;
            if (prefab == null)
            {
                Debug.LogError(string.Format("Object does not exist or not Material in {0}",resourceURL));
                return false;
            }
           
            _repository[resourceURL] = prefab;
            return true;
        }
    }
}
