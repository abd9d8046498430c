using UnityEngine;

/// <summary>
/// Applies the sort mode once, at Start. It needs a Camera on the same GameObject.
/// </summary>
public class SetTransparencySortMode : MonoBehaviour {
	public TransparencySortMode mode;


	// Use this for initialization
	void Start () {
		GetComponent<Camera>().transparencySortMode = mode;
	}
}
