/*
 * Keeps one shared registry, reached through getInstance, of font UV databases and of the
 * MeshBuilder components that render managed objects. The static constructor loads the UV text
 * asset once and registers four TibDatabase instances that differ only in tint colour. subscribe
 * routes an IManaged object to the builder for its FontType and MeshBuilderId. The first
 * subscriber for a pair creates a builder GameObject under tFontRepositoryGO with that font's
 * material. Builders are later found by the same two keys, for example by TLabel.
 */
using AssemblyCSharp.Debug;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TFontRepository
{
    private const string MATERIAL_PATH = "Materials/_Fonts/";
    private const string BLACK_FONT = "white3FontMaterial";
    private const string GREEN_FONT = "white3FontMaterial";
    private const string RED_FONT = "white3FontMaterial";
    private const string WHITE_FONT = "white3FontMaterial";

    private static TFontRepository singleton_instance;
    /// <summary>
    /// Static, so all instances share it, and the static constructor fills it before first use.
    /// </summary>
    private static Dictionary<TFontType, IUVDatabase> fontTypeDatabases;

    /// <summary>
    /// Created by the field initializer, so every constructed TFontRepository adds a GameObject to
    /// the scene. getInstance names the singleton's one.
    /// </summary>
    public GameObject tFontRepositoryGO = new GameObject();

    // Outer dictionary is the font type key.
    // Inner dictionary is the mesh builder id key.
    private Dictionary<TFontType, Dictionary<string, MeshBuilder>> fontBuilders = new Dictionary<TFontType, Dictionary<string, MeshBuilder>>();

    /// <summary>
    /// Used only to tell a first subscription from a repeated one.
    /// </summary>
    private List<IManaged> subscriberList = new List<IManaged>();

    // Singleton
	public TFontRepository() {}

    static TFontRepository() 
    { 
        fontTypeDatabases = new Dictionary<TFontType, IUVDatabase>();

        // If the asset is missing, the loader's read of its text throws and the type initializer
        // fails.
        TextAsset uvFile = Resources.Load("snailuv") as TextAsset;

        // Each colour gets its own TibDatabase, and with it its own material copy and its own
        // parse of the same UV file.
        TibDatabase BLACK = new TibDatabase(
            Resources.Load(MATERIAL_PATH + BLACK_FONT) as Material, uvFile, new Color(0, 0, 0));
        registerFontDatabase(TFontType.Black, BLACK, true);

        TibDatabase GREEN = new TibDatabase(
            Resources.Load(MATERIAL_PATH + GREEN_FONT) as Material, uvFile, new Color(197f / 255f, 238f / 255f, 28f / 255f));
        registerFontDatabase(TFontType.Green, GREEN, true);
        
        TibDatabase RED = new TibDatabase(
            Resources.Load(MATERIAL_PATH + RED_FONT) as Material, uvFile, new Color(222f / 255f, 0, 0));
        registerFontDatabase(TFontType.Red, RED, true);

        TibDatabase WHITE = new TibDatabase(
            Resources.Load(MATERIAL_PATH + WHITE_FONT) as Material, uvFile, new Color(1, 1, 1));
        registerFontDatabase(TFontType.White, WHITE, true);
    }

    /// <summary>
    /// Returns the singleton instance of this class
    /// </summary>
    public static TFontRepository getInstance() 
    {
        // Created on the first call and reused afterwards.
        if (singleton_instance == null) 
        {
            singleton_instance = new TFontRepository();
            singleton_instance.tFontRepositoryGO.name = "TFontRepositoryGO";
        }
        return singleton_instance;
    }

    /// <summary>
    /// Destroys every mesh builder whose name is in the given list and removes
    /// the corresponding dictionary entries.
    /// </summary>
    /// <param name="namesToLookFor"></param>
    public void DeleteMeshBuilders(params string[] namesToLookFor)
    {
        // Keys are collected and removed after each inner loop, because removing from a Dictionary
        // while enumerating it throws.
        List<string> deleteAfterLoop = new List<string>();
        if (fontBuilders.Count > 0)
        {
            foreach (Dictionary<string, MeshBuilder> dictionary in fontBuilders.Values)
            {
                foreach (KeyValuePair<string, MeshBuilder> pair in dictionary)
                {
                    // Destroyed Unity objects compare equal to null, so entries whose builder was
                    // destroyed elsewhere are skipped and left in place.
                    if (pair.Value == null)
                    {
                        continue;
                    }
                    // Matches the GameObject name, which createNewMeshBuilder sets to the builder
                    // id followed by the font type name, e.g. "defaultBlack".
                    if (namesToLookFor.Contains(pair.Value.name))
                    {
                        deleteAfterLoop.Add(pair.Key);
                        UnityEngine.Object.DestroyImmediate(pair.Value.gameObject);
                    }
                }

                foreach (string s in deleteAfterLoop)
                {
                    dictionary.Remove(s);
                }
                deleteAfterLoop.Clear();
            }
        }
    }

    /// <summary>
    /// Used for testing, to make sure the memory is gone when the unit tests complete.
    /// </summary>
    public void ClearInstance()
    {
        // Only replaces the collections. Builder GameObjects that already exist stay in the scene.
        subscriberList = new List<IManaged>();
        fontBuilders = new Dictionary<TFontType, Dictionary<string, MeshBuilder>>();
    }

    public void subscribe(IManaged managedObj) 
    {
        // A repeated subscription removes the object from, then re-adds it to, the builder chosen
        // by its current FontType and MeshBuilderId.
        if (subscriberList.Contains(managedObj) == true) 
        {
            refreshSubscription(managedObj);
            return;
        }

        addToBuilder(managedObj);

        subscriberList.Add(managedObj);
    }

    public void unSubscribe(IManaged managedObj) 
    {
        if (subscriberList.Contains(managedObj) == true) 
        {
            removeFromBuilder(managedObj);

            subscriberList.Remove(managedObj);
        }
    }

    public void refreshSubscription(IManaged managedObj) 
    {
        removeFromBuilder(managedObj);

        addToBuilder(managedObj);
    }

    public void setBuilderRenderQueue(TFontType type, string meshBuilderId, int val) 
    {
        // Throws KeyNotFoundException when no builder exists for the pair, so callers check first,
        // as TLabel does through getMeshBuilderObject.
        fontBuilders[type][meshBuilderId].RenderQueue = val;
    }

    public MeshBuilder getBuilder(TFontType type, string builderId) 
    {
        MeshBuilder builder = null;

        if (fontBuilders.ContainsKey(type))
        {
            if (fontBuilders[type].ContainsKey(builderId)) 
            {
                builder = fontBuilders[type][builderId];
            }
        }

        return builder;
    }

    public static IUVDatabase getFontDatabase(TFontType type) 
    {
        // Returns null with a logged error for a font type that has no database.
        if (fontTypeDatabases.ContainsKey(type) == true) 
        {
            return fontTypeDatabases[type];
        } 
        else 
        {
            Debug.LogError("No database is available for font " + type.ToString());
            return null;
        }
    }

    public static void registerFontDatabase(TFontType fontType, IUVDatabase db, bool overwrite = false) 
    {
        if (fontTypeDatabases.ContainsKey(fontType) == true) 
        {
            // Without overwrite an existing entry is kept and only an error is logged.
            if (overwrite == true) 
            {
                fontTypeDatabases[fontType] = db;
            } 
            else 
            {
                Debug.LogError("Font database already exists!");
            }
        } 
        else 
        {
            fontTypeDatabases[fontType] = db;
        }
    }

    private void addToBuilder(IManaged managedObj) 
    {
        // Font type has already been registered.
        if (fontBuilders.ContainsKey(managedObj.FontType) == true) 
        {
            // Builder already exist, manage the object.
            if (fontBuilders[managedObj.FontType].ContainsKey(managedObj.MeshBuilderId) == true) 
            {
                fontBuilders[managedObj.FontType][managedObj.MeshBuilderId].manage(managedObj);
            } 
            else // Create new builder.
            {
                // Create a new builder.
                MeshBuilder temp = createNewMeshBuilder(managedObj.MeshBuilderId + managedObj.FontType);

                // Assign the corresponding material for new builder.
                temp.Material = fontTypeDatabases[managedObj.FontType].getMaterial();

                // Add the new builder to the font type dictionary.
                fontBuilders[managedObj.FontType].Add(managedObj.MeshBuilderId, temp);

                fontBuilders[managedObj.FontType][managedObj.MeshBuilderId].manage(managedObj);
            }
        } 
        else //Font type is not there..
        {
            MeshBuilder temp = createNewMeshBuilder(managedObj.MeshBuilderId + managedObj.FontType);

            temp.Material = fontTypeDatabases[managedObj.FontType].getMaterial();

            fontBuilders.Add(managedObj.FontType, new Dictionary<string, MeshBuilder>());
            fontBuilders[managedObj.FontType].Add(managedObj.MeshBuilderId, temp);

            fontBuilders[managedObj.FontType][managedObj.MeshBuilderId].manage(managedObj);
        }
    }
    
    private void removeFromBuilder(IManaged managedObj) 
    {
        if (fontBuilders.ContainsKey(managedObj.FontType) == true) 
        {
            if (fontBuilders[managedObj.FontType].ContainsKey(managedObj.MeshBuilderId) == true) 
            {
                // Does nothing when no builder exists for the object's current keys.
                fontBuilders[managedObj.FontType][managedObj.MeshBuilderId].unManage(managedObj);
            }
        }
    }

    private MeshBuilder createNewMeshBuilder(string id) 
    {
        // The "MeshBuilder" tag must be defined in the project's tag list, otherwise assigning it
        // throws.
        GameObject meshBuilderGameObject = new GameObject() {
            tag = "MeshBuilder",
            name = id,
            transform = { parent = tFontRepositoryGO.transform },
        };

        MeshBuilder meshBuilder = meshBuilderGameObject.AddComponent<MeshBuilder>();

        return meshBuilder;
    }
}
