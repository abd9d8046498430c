/*
 * Blinks this object's material alpha while isFading. After an initial wait of updaterOriginal
 * seconds, each speadOfFading period snaps the colour to white with alpha 1 and ramps it down,
 * then snaps to alpha 0 and ramps it up; setting IsFading restores the alpha read in Start.
 */
using UnityEngine;

public class Fading : MonoBehaviour {
	
	public bool isFading;
	public bool IsFading{
		get{
			return isFading;
		}
		set{
			isFading = value;
			SetToOriginal();
		}
	}
	private float currentFading;
	public float speadOfFading = 0.2f;
	private bool isVisible = true;
	private float originalAlpha;
	private float changeAlpha = -1;
	private float updater;
	public float updaterOriginal = 3;

	// Use this for initialization
	void Start () {
		originalAlpha = gameObject.transform.renderer.material.color.a;
	}
	
	// Update is called once per frame
	void Update () {
	if(isFading)
		{
			updater += Time.deltaTime;
			if(updater >= updaterOriginal){
			updater = updaterOriginal;
			currentFading += Time.deltaTime;
			if(currentFading >= speadOfFading)
			{
				if(isVisible)
				{
					changeAlpha = -1;
					gameObject.transform.renderer.material.color = new Color(1,1,1,1);
				}
				else
				{
					changeAlpha = 1;
					gameObject.transform.renderer.material.color = new Color(1,1,1,0);
				}
				currentFading = 0;
				isVisible = !isVisible;
			}
			// Alpha moves by deltaTime/speadOfFading each frame, one full 0-to-1 span per period:
			// with 0.2 and 0.02-second frames that is 0.1 per frame over 10 frames.
			gameObject.transform.renderer.material.color += new Color(0,0,0,(changeAlpha*(Time.deltaTime/speadOfFading)*1));
			}
		}
	}
	
	public void SetToOriginal()
	{
		Color currentColor = gameObject.transform.renderer.material.color;
		gameObject.transform.renderer.material.color = new Color(currentColor.r,currentColor.g,currentColor.b,originalAlpha);
	}
}
