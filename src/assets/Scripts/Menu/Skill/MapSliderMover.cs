/*
 * Each frame while the mouse is held on this object, moves the attached slider's horizontal
 * position by movementScale times the frame time, clamped to the range 0 to 1. Reaching either end
 * stops the motion as if the button had been released.
 */
using UnityEngine;

public class MapSliderMover : MonoBehaviour {
	// true if the left mouse button is pressed.
	bool mouseDownOccured;
	
	public float movementScale;
	public slider attachedSlider;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(mouseDownOccured){
			float horizontalDistance = movementScale * Time.deltaTime;
			
			// The sign of movementScale sets the direction. For example, a scale of -0.5 with 0.02
			// s frames steps the position by -0.01 per frame.
			if(horizontalDistance < 0f) {
				if(attachedSlider.HorizontalPosition + horizontalDistance <= 0f) {
					attachedSlider.HorizontalPosition = 0f;
					mouseDownOccured = false;
				} else {
					attachedSlider.HorizontalPosition += horizontalDistance;
				}
			}
			
			if(horizontalDistance >= 0f) {
				if(attachedSlider.HorizontalPosition + horizontalDistance >= 1f) {
					attachedSlider.HorizontalPosition = 1f;
					mouseDownOccured = false;
				} else {
					attachedSlider.HorizontalPosition += horizontalDistance;
				}
			}


		}
	}

	public void mouseup() {
		mouseDownOccured = false;
	}
	
	public void mousedown(){
		mouseDownOccured = true;
	}

	void OnMouseUp()
	{
		mouseup();
	}

	void OnMouseDown()
	{
		mousedown();
	}
}
