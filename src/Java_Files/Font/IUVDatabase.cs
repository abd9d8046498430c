/*
 * Looks up a UVUtility by string id and supplies a Material.
 */
using UnityEngine;

public interface IUVDatabase
{
    UVUtility getUV(string Id);

    Material getMaterial();
}
