/*
 * Component that remaps its own mesh's UVs onto an atlas image through a UVMapper owned by this
 * component.
 */
using AssemblyCSharp.UVUtils;
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class UVSetter : MonoBehaviour
{
    private UVMapper uvMapper = new UVMapper();

    public void SetUVs(AtlasImagePosition image)
    {
        // Reading MeshFilter.mesh gives this object its own mesh instance, so other objects
        // sharing the mesh asset keep their UVs.
        uvMapper.RecalculateUVs(image, GetComponent<MeshFilter>().mesh, gameObject);
    }
}
