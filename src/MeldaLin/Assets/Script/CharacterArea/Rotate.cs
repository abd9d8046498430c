/*
 * While the linked three-state button is held, spins the target object about its Y axis at a fixed
 * rate; pressing sets a flag, and release or cancel clears it.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {


    public float rotationSpeedInDegrees=90f;
    private bool ispressed=false;  //ki van-e nyomva az egér
    public GameObject csiga;

    public ThreeStateUVButton myhandler;

	// Use this for initialization
	void Start () {

       myhandler.clicking+=new BaseThreeStateButton.Clicking(this.HandleMyhandlerhandleclicking);
       myhandler.clicked += new BaseThreeStateButton.Clicked(this.HandleMyhandlerhandleclicked);
       myhandler.clickCanceled += new BaseThreeStateButton.ClickCanceled(this.HandleMyhandlerhandleclicked);
	}

    void HandleMyhandlerhandleclicked(BaseThreeStateButton button)
    {
        ispressed = false;
    }

    void HandleMyhandlerhandleclicking(BaseThreeStateButton button)
    {
        ispressed=true;
    }

	// Update is called once per frame
	void Update () {

        if (ispressed)
        {
            // Scaling by frame time gives a rate in degrees per second that does not depend on
            // frame rate.
            float degree = rotationSpeedInDegrees * Time.deltaTime;

            csiga.transform.Rotate(new Vector3(0,degree,0));
        }

	}
}
