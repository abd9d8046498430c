using UnityEngine;

public class VortexEffect : MonoBehaviour
{
	private bool isEnabled;

	// whether the effect is meant to be on: pausing the race switches the component off
	public bool IsEnabled
	{
		get { return isEnabled; }
		set { isEnabled = value; }
	}

	void Awake()
	{
		isEnabled = enabled;
	}
}
