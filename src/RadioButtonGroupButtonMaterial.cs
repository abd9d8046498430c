using UnityEngine;
using AssemblyCSharp;

[RequireComponent(typeof(MeshFilter))] // requires a MeshFilter component on the Game Object

public class RadioButtonGroupButtonMaterial : BaseRadioButtonGroup
{	
    // These are the default values of image on the button Canvas object
	public Material normalImage;
  	public Material clickedImage;
  	public Material disabledImage;
  	
	//Runs whenever we want to change the image
	public override void SetActiveImage()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;     
		
      switch (this.ButtonState)
      {
        case ButtonState.Enabled:
          // Assigning renderer.material gives this renderer its own material instance rather than
          // editing the shared one.
          this.gameObject.renderer.material = normalImage;
          break;
        case ButtonState.Clicked:
          this.gameObject.renderer.material = clickedImage;
          break;
        case ButtonState.Disabled:
          this.gameObject.renderer.material = disabledImage;
          break;
         // Unlisted states fall back to the normal material.
         default:
           this.gameObject.renderer.material = normalImage; 
           break;
      }
	}

}
