/*
 * Shows the button's state by swapping the main texture of its material between the enabled,
 * clicked and disabled images.
 */
using AssemblyCSharp;
using AssemblyCSharp.UVUtils;
using UnityEngine;

public class ThreeStateTextureButton : BaseThreeStateButton
{
    public Texture enabledImage;
    public Texture clickedImage;
    public Texture disabledImage;

    private Texture activeImage 
    {
        // Renderer.material returns this renderer's own material instance, so the swap affects
        // only this button.
        get { return GetComponent<MeshRenderer>().material.mainTexture; }
        set { GetComponent<MeshRenderer>().material.mainTexture = value; }
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    protected override void Reset()
    {
        base.Reset();
        SetActiveImage();
    }

    override protected void SetActiveImage()
    {
        switch (ButtonState)
        {
            case ButtonState.Enabled:
                activeImage = enabledImage;
                break;
            case ButtonState.Clicked:
                // With no clicked image the texture is left as it was; a missing disabled image
                // falls back to the enabled one.
                if (clickedImage != null)
                {
                    activeImage = clickedImage;
                }
                break;
            case ButtonState.Disabled:
                if (disabledImage != null)
                {
                    activeImage = disabledImage;
                }
                else
                {
                    activeImage = enabledImage;
                }
                break;
            default:
                activeImage = enabledImage;
                break;
        }
    }
}
