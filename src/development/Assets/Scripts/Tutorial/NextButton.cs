/*
 * Each click event from the linked tutorial button moves the shared TutorialControl forward one
 * phase.
 */
using UnityEngine;

public class NextButton : MonoBehaviour {

	public TutorialControl myControl;
	public buttonHandlerTutorial btn;

	// Use this for initialization
	void Start () {
		btn.OnClick += new buttonHandlerTutorial.buttonEvent (btnPressed);
	}

	private void btnPressed(buttonHandlerTutorial sender) {
		myControl.Phases +=1;
	}
}
