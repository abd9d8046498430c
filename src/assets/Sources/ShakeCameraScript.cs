/*
 * Shakes the object's transform around a default position for shakeDuration seconds. startShake
 * records that position, unless it is set by hand, and arms the timers. Update then calls shake at
 * intervals of 1/shakeIntensity seconds, with a radius that shrinks linearly to zero.
 */
using UnityEngine;

public class ShakeCameraScript : MonoBehaviour {
	public float shakeDuration;
	public float shakeIntensity;
	public float shakeRadius;
	public bool setDefaultCameraPositionManually;

	private Vector3 defaultCameraPosition;
	private float actualShakeRadius;
	private float timeBetweenShakes;
	private float timeSinceLastShake;
	
	public bool debug_enable;
	/// <summary>
	/// Starts at MaxValue so no shake runs before startShake.
	/// </summary>
	private float elapsedTime = float.MaxValue;
	public bool shakeRadiusMitigation = true;
	private bool startRaceEnded;
	// Use this for initialization
	void Start () {
		defaultCameraPosition = this.transform.position;
	}

	public Vector3 DefaultCameraPosition
	{
		get { return defaultCameraPosition; }
		set { defaultCameraPosition = value; }
	}
	public bool StartRaceEnded
	{
		set { startRaceEnded = value; }
	}

	// Update is called once per frame
	void Update () {
		if (debug_enable)
		{
			startShake();
			debug_enable = false;
		}
		if (elapsedTime < shakeDuration)
		{
			if (timeSinceLastShake > timeBetweenShakes) 
			{
				// With shakeRadius 2 and shakeDuration 1, the radius at 0.5 seconds is 1.
				actualShakeRadius = shakeRadius * (1- elapsedTime/shakeDuration);
				shake();
			}
			else
			{
				timeSinceLastShake += Time.deltaTime;
			}
			elapsedTime += Time.deltaTime;
		}
		else if (startRaceEnded)
		{
			this.camera.transform.position = defaultCameraPosition;
		}
	}

	public void startShake(){
		if (!setDefaultCameraPositionManually)
		{
			defaultCameraPosition = this.transform.position;
		}
		elapsedTime = 0.0f;
		actualShakeRadius = shakeRadius;
		timeBetweenShakes = 1/shakeIntensity;
		timeSinceLastShake = 0;
		shake();
	}

	void shake()
	{
		// Each axis offset lies within half the radius either side of the default position.
		float x = (Random.value - 0.5f) * actualShakeRadius;
		float y = (Random.value - 0.5f) * actualShakeRadius;
		float z = (Random.value - 0.5f) * actualShakeRadius;
		
		transform.position = new Vector3(defaultCameraPosition.x+x, defaultCameraPosition.y+y, defaultCameraPosition.z+z);
		timeSinceLastShake = 0;
	}
}
