/*
 * While isPulzing is true, the object's scale grows for pulzingDelayDefault seconds, then shrinks
 * for the same time, then snaps back to its captured original scale, and the cycle repeats. The
 * pointing-finger emitter is switched on only while pulsing. Setting IsPulzing restores the
 * original scale at once.
 */
using UnityEngine;

public class SkillButtonPulze : MonoBehaviour {

	public ParticleEmitter pointingFinger;

	public bool isPulzing;
	public float pulzingDelayDefault = 0.5f;
	public float pulzeSize = 2;

	private float pulzingDelay = 0.5f;
	private Vector3 originalScale;

	private bool isOn = true;
	/// <summary>
	/// A true value here means the original scale has not yet been captured since pulsing began.
	/// </summary>
	private bool originalScaleGot = true;
	
	// Use this for initialization
	void Start () {
		originalScale = gameObject.transform.localScale;
		pulzingDelay = pulzingDelayDefault;
	}

	public bool IsPulzing
	{
		get
		{
			return isPulzing;
		}
		set
		{
			isPulzing = value;
			// Restores the stored scale whenever pulsing is switched on or off, so no
			// half-finished pulse remains.
			gameObject.transform.localScale = originalScale;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (pointingFinger != null) {
			if(isPulzing){
				pointingFinger.emit = true;
			}
			
			else{
				pointingFinger.emit = false;
			}
		}


		if (originalScaleGot && isPulzing) {
			originalScale = gameObject.transform.localScale;
			originalScaleGot = false;
		}

		if (isPulzing && !originalScaleGot) {
			// The change is proportional to the current scale. With pulzeSize 2 and delay 0.5,
			// each frame adds or removes 4 × scale × dt.
			float sizeModifierX = gameObject.transform.localScale.x * pulzeSize / pulzingDelayDefault * Time.deltaTime;
			float sizeModifierY = gameObject.transform.localScale.y * pulzeSize / pulzingDelayDefault * Time.deltaTime;
			float sizeModifierZ = gameObject.transform.localScale.z * pulzeSize / pulzingDelayDefault * Time.deltaTime;

			pulzingDelay -= Time.deltaTime;

			if(isOn){
				gameObject.transform.localScale += new Vector3(sizeModifierX, sizeModifierY, sizeModifierZ);

				if(pulzingDelay <= 0){
					isOn = false;
					pulzingDelay = pulzingDelayDefault;
				}
			}

			else{
				gameObject.transform.localScale -= new Vector3(sizeModifierX, sizeModifierY, sizeModifierZ);

				if(pulzingDelay <= 0){
					isOn = true;
					pulzingDelay = pulzingDelayDefault;
					// Growth and shrink each build on the current scale, so they do not cancel
					// exactly; snapping back to originalScale removes the leftover drift after
					// each cycle.
					gameObject.transform.localScale = originalScale;
				}
			}


		}
	}
}
