/*
 * Moves this object between startPosition (released) and endPosition (pressed). It does so on
 * mouse down and up when manuallyPulze is set, and on its own as a blink while IsPulzing is true,
 * where Update swaps the two positions each time pulzingDelay counts below zero.
 */
using UnityEngine;

public class ButtonPulze : MonoBehaviour {
	
	public GameObject pulzingObject;
	public bool manuallyPulze = true;
	public float pulzingDelayDefault = 0.5f;
	private float pulzingDelay = 0.5f;
	private bool isPulzing = false;
	public bool IsPulzing{
		get{
			return isPulzing;
		}
		// The setter snaps pulzingObject, not this object, back to startPosition.
		set{
			isPulzing = value;
			pulzingObject.transform.localPosition = startPosition;
		}
	}
	private bool isOnOrOff;
	
	public Vector3 startPosition;
	
	public Vector3 endPosition;
	
	// Use this for initialization
	void Start () {
		pulzingDelay = pulzingDelayDefault;
	}
	
	public void mouseup()
	{
		transform.localPosition = startPosition;
	}
	
	public void mousedown()
	{
		transform.localPosition = endPosition;
	}
	
	void OnMouseDown()
	{
		if(manuallyPulze)
		{
			mousedown();
		}
	}
	
	void OnMouseUp()
	{
		if(manuallyPulze)
		{
			mouseup();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isPulzing)
		{
			// The swap waits until the delay drops below zero, so with the 0.5 default each
			// position holds a little over half a second; isOnOrOff starts false, so the first
			// swap goes to startPosition.
			if(pulzingDelay >= 0)
			{
				pulzingDelay -= Time.deltaTime;
			}
			else
			{
				pulzingDelay = pulzingDelayDefault;
				if(isOnOrOff)
				{
					mousedown();
				}
				else
				{
					mouseup();
				}
				isOnOrOff = !isOnOrOff;
			}
		}
	}
}
