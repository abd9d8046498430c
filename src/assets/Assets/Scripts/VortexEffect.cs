using UnityEngine;

/// <summary>
/// The race camera's swirl image effect. Pausing the race switches the component off; IsEnabled keeps whether the
/// effect is meant to be on, so that continuing switches it back on only then.
/// </summary>
public class VortexEffect : MonoBehaviour
{
	private bool isEnabled;

	/// <summary>Whether the effect is meant to be on (as the scene set it up).</summary>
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
