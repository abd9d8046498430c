using UnityEngine;

public class NeverSleepScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // This is a global setting and stays in effect after this object is destroyed.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
