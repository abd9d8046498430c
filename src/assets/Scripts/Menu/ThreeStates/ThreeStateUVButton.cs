/*
 * Shows the button's state by pointing its mesh UVs at one of three atlas regions, recalculated by
 * UVMapper whenever SetActiveImage runs.
 */
using AssemblyCSharp;
using AssemblyCSharp.UVUtils;
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class ThreeStateUVButton : BaseThreeStateButton
{
    public AtlasImagePosition normalImage;
    public AtlasImagePosition clickedImage;
    public AtlasImagePosition disabledImage;

    public UVMapper UVmapper = new UVMapper();

    void Awake()
    {
        // Sets the UVs for the starting state before the first frame is drawn.
        Refresh();
    }

    protected override void Reset()
    {
        base.Reset();
        SetActiveImage();
    }

    public void Refresh()
    {
        SetActiveImage();
    }

    protected override void SetActiveImage()
    {
        // MeshFilter.mesh returns an instance owned by this object, so recalculating UVs changes
        // only this button's mesh.
        Mesh mesh = GetComponent<MeshFilter>().mesh;

        switch (ButtonState)
        {
            case ButtonState.Enabled:
                UVmapper.RecalculateUVs(normalImage, mesh, gameObject);
                break;
            case ButtonState.Clicked:
                UVmapper.RecalculateUVs(clickedImage, mesh, gameObject);
                break;
            case ButtonState.Disabled:
                UVmapper.RecalculateUVs(disabledImage, mesh, gameObject);
                break;
            default:
                UVmapper.RecalculateUVs(normalImage, mesh, gameObject);
                break;
        }
    }
}
