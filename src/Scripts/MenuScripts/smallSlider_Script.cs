/*
 * Each frame places the pointer on X from the slider's horizontal position by t = 5·h − 2.5, so 0
 * maps to −2.5, 0.5 to 0 and 1 to 2.5, while this object's Y and Z are kept.
 */
using UnityEngine;

public class smallSlider_Script : MonoBehaviour {

    private slider touchSlider;
    private GameObject pointer;
    public GameObject main_slider;

	// Use this for initialization
	void Start ()
    {
        this.touchSlider = this.main_slider.GetComponentInChildren<slider>();
        this.pointer = GameObject.Find("slider_pointer");
	}
	
	// Update is called once per frame
	void Update () {
        float t = 5 * touchSlider.HorizontalPosition - 2.5f;
        pointer.transform.position = new Vector3(t, transform.position.y, transform.position.z);
	
	}
}
