/*
 * Sizes and places two hider objects over the screen area outside the width:height ratio, once at
 * start: as bottom and top bars when the screen is narrower than that ratio, and as left and right
 * bars otherwise.
 */
using UnityEngine;

public class HideScreenSideScript : MonoBehaviour {
	
	public float width;
	public float height;
	private const float EPSILON = 0.0005f;
	
	public GameObject leftHider;
	public GameObject rightHider;
	public Camera hiderCamera;
	
	void Start () {
		
		float currentRatio = width/height;
		float screenRatio = (float)(Screen.width)/(float)(Screen.height);
		
		float compareRatios = screenRatio/currentRatio;
		// Example: a 16:9 target on a 1024x768 screen gives 0.75, so each bar is 0.125 × 768 = 96
		// pixels high; a ratio of exactly 1 takes the else branch with zero-width bars.
		if(compareRatios<1){
			
			float scaleFactor = compareRatios; 
			float sideWidth = (1-scaleFactor)/2 * Screen.height;
			
			// vStart is the first bar's centre and vEnd its corner, so their world distance is
			// half the bar's size; the depth just past the near clip plane keeps the bars from
			// being clipped.
			Vector3 vStartLeftHider = new Vector3(Screen.width/2, sideWidth/2, (hiderCamera.nearClipPlane + EPSILON));
			Vector3 vEndLeftHider = new Vector3(Screen.width, sideWidth, (hiderCamera.nearClipPlane + EPSILON));
			leftHider.transform.localScale = new Vector3((Mathf.Abs(hiderCamera.ScreenToWorldPoint(vStartLeftHider).x - hiderCamera.ScreenToWorldPoint(vEndLeftHider).x)/5), 1, (Mathf.Abs(hiderCamera.ScreenToWorldPoint(vStartLeftHider).y - hiderCamera.ScreenToWorldPoint(vEndLeftHider).y)/5));
			leftHider.transform.position = hiderCamera.ScreenToWorldPoint(vStartLeftHider);
			
			rightHider.transform.localScale = leftHider.transform.localScale;
			// Moves up from the first bar's centre by half a bar plus the visible height: 48 × 3 +
			// 576 = 720, the top bar's centre.
			rightHider.transform.position = hiderCamera.ScreenToWorldPoint(new Vector3(vStartLeftHider.x,vStartLeftHider.y*3+scaleFactor*(float)Screen.height,vStartLeftHider.z));
		} else {
			
			float scaleiFactor = 1/compareRatios;
			
			float scaleFactor = scaleiFactor;
			float sideWidth = (1-scaleFactor)/2 * Screen.width;
			
			Vector3 vStartLeftHider = new Vector3(sideWidth/2, Screen.height/2, (hiderCamera.nearClipPlane + EPSILON));
			Vector3 vEndLeftHider = new Vector3(sideWidth, Screen.height, (hiderCamera.nearClipPlane + EPSILON));
			leftHider.transform.localScale = new Vector3((Mathf.Abs(hiderCamera.ScreenToWorldPoint(vStartLeftHider).x - hiderCamera.ScreenToWorldPoint(vEndLeftHider).x)/5), 1, (Mathf.Abs(hiderCamera.ScreenToWorldPoint(vStartLeftHider).y - hiderCamera.ScreenToWorldPoint(vEndLeftHider).y)/5));
			leftHider.transform.position = hiderCamera.ScreenToWorldPoint(vStartLeftHider);
			
			rightHider.transform.localScale = leftHider.transform.localScale;
			rightHider.transform.position = hiderCamera.ScreenToWorldPoint(new Vector3(vStartLeftHider.x*3+scaleFactor*Screen.width,vStartLeftHider.y,vStartLeftHider.z));
		}
	}

}
