/*
 * Pulses this object's local position along each enabled axis. In the first half of every
 * speadOfPulse cycle it moves in the negative direction and in the second half it moves back, then
 * it snaps to myPosition, read in Start; the IsPulsing setters snap back too.
 */
using UnityEngine;

public class Impulse : MonoBehaviour {
	
	public bool isPulsingX;
	public bool isPulsingY;
	public bool isPulsingZ;
	public bool IsPulsingX{
		get{
			return isPulsingX;
		}
		set{
			isPulsingX = value;
			SetToOriginal();
		}
	}
	public bool IsPulsingY{
		get{
			return isPulsingY;
		}
		set{
			isPulsingY = value;
			SetToOriginal();
		}
	}
	public bool IsPulsingZ{
		get{
			return isPulsingZ;
		}
		set{
			isPulsingZ = value;
			SetToOriginal();
		}
	}
	public float lengthOfPulseX;
	public float lengthOfPulseY;
	public float lengthOfPulseZ;
	private float currentPulsingX;
	private float currentPulsingY;
	private float currentPulsingZ;
	public float speadOfPulse = 0.2f;
	public Vector3 myPosition;
	private float currentTime;
	
	
	// Use this for initialization
	void Start () {
		myPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
		// The step each frame is the axis length times deltaTime over the cycle length, so each
		// half cycle covers half the length: lengthOfPulseX 1 and speadOfPulse 0.2 give 5 units
		// per second for 0.1 seconds, which is 0.5 out and 0.5 back.
		currentPulsingX = (Time.deltaTime*lengthOfPulseX)/speadOfPulse;
		currentPulsingY = (Time.deltaTime*lengthOfPulseY)/speadOfPulse;
		currentPulsingZ = (Time.deltaTime*lengthOfPulseZ)/speadOfPulse;
		
		currentTime += Time.deltaTime;
		
		if(isPulsingX)
		{
			if(currentTime < speadOfPulse/2)
			{
				transform.localPosition -= new Vector3(currentPulsingX,0,0);
			}
			if(currentTime > speadOfPulse/2 && currentTime < speadOfPulse)
			{
				transform.localPosition += new Vector3(currentPulsingX,0,0);
			}
		}
		
		
		if(isPulsingY)
		{
			if(currentTime  < speadOfPulse/2)
			{
				transform.localPosition -= new Vector3(0,currentPulsingY,0);
			}
			if(currentTime > speadOfPulse/2 && currentTime < speadOfPulse)
			{
				transform.localPosition += new Vector3(0,currentPulsingY,0);
			}
		}
		
		if(isPulsingZ)
		{
			if(currentTime < speadOfPulse/2)
			{
				transform.localPosition -= new Vector3(0,0,currentPulsingZ);
			}
			if(currentTime >speadOfPulse/2 && currentTime < speadOfPulse)
			{
				transform.localPosition += new Vector3(0,0,currentPulsingZ);
			}
		}
		
		// The snap removes drift from uneven frames and from a frame that lands exactly on the
		// half mark and moves neither way; the clock also runs when no axis pulses.
		if(currentTime > speadOfPulse || currentTime < 0)
		{
			currentTime = 0;
			SetToOriginal();
		}
	}
	
	public void SetToOriginal()
	{
		currentPulsingX = 0;
		currentPulsingY = 0;
		currentPulsingZ = 0;
		gameObject.transform.localPosition = new Vector3(myPosition.x,myPosition.y,myPosition.z);
	}
	
}
