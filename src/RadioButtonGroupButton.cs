using UnityEngine;
using AssemblyCSharp;

[RequireComponent(typeof(MeshFilter))] // requires a MeshFilter component on the Game Object

public class RadioButtonGroupButton : BaseRadioButtonGroup
{	
    // These are the default values of image on the button Canvas object
	public UVUtils.AtlasImagePosition normalImage;
  	public UVUtils.AtlasImagePosition clickedImage;
  	public UVUtils.AtlasImagePosition disabledImage;
  	
	public UVUtils.UVMapper UVmapper = new UVUtils.UVMapper();
	
	
	//Runs whenever we want to change the image
	public override void SetActiveImage()
	{
		// MeshFilter.mesh gives this object its own mesh instance, so UV changes do not alter
		// other buttons sharing the mesh.
		Mesh mesh = GetComponent<MeshFilter>().mesh;     
		
      switch (this.ButtonState)
      {
        case ButtonState.Enabled:
          UVmapper.RecalculateUVs(normalImage, mesh, this.gameObject); //adjust the UV mapping
          break;
        case ButtonState.Clicked:
          UVmapper.RecalculateUVs(clickedImage, mesh, this.gameObject);
          break;
        case ButtonState.Disabled:
          UVmapper.RecalculateUVs(disabledImage, mesh, this.gameObject);
          break;
         // Unlisted states fall back to the normal image.
         default:
           UVmapper.RecalculateUVs(normalImage, mesh, this.gameObject);
           break;
      }
	}

}
