/*
 * Blinks this object by switching its local scale between zero and the scale read in Start every
 * speadOfFlashing seconds while isFlashing is set; setting IsFlashing restores the visible state
 * and full scale.
 */
using UnityEngine;

public class Flasch : MonoBehaviour {
	
	public bool isFlashing;
	public bool IsFlashing{
		get{
			return isFlashing;
		}
		set{
			isFlashing = value;
			SetToOriginal();
		}
	}
	private float currentFlashing;
	public Vector3 mySize;
	public float speadOfFlashing = 0.2f;
	private bool isVisible = true;

	// Use this for initialization
	void Start () {
		mySize = new Vector3(gameObject.transform.localScale.x,gameObject.transform.localScale.y,gameObject.transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
	if(isFlashing)
		{
			currentFlashing += Time.deltaTime;
			// The timer restarts on each switch, so one hidden-and-shown cycle takes twice
			// speadOfFlashing, 0.4 seconds by default.
			if(currentFlashing >= speadOfFlashing)
			{
				if(isVisible)
				{
					gameObject.transform.localScale = new Vector3(0,0,0);
					currentFlashing = 0;
				}
				else
				{
					gameObject.transform.localScale = mySize;
					currentFlashing = 0;
				}
				isVisible = !isVisible;
			}
		}
	}
	
	public void SetToOriginal()
	{
		isVisible = true;
		gameObject.transform.localScale = mySize;
		currentFlashing = 0;
	}
}
