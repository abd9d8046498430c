/*
 * Pressing the skip button hides this object's renderer and shows the optional down object. A
 * completed click suppresses the click, clears TouchHandler's camera and has MenuHandler end the
 * tutorial.
 */
using UnityEngine;

public class SkipTutorial : MonoBehaviour {

	private MenuHandler menuHandler;

	public int redirectToScene;
	public buttonHandlerTutorial btn;

	public Material downMaterial;
	public GameObject down;
	
	// Use this for initialization
	void Start () {
		btn.OnClick += new buttonHandlerTutorial.buttonEvent (btnPressed);
		btn.OnButtonPressed += new buttonHandlerTutorial.buttonEvent (btnPressedDown);

		// MenuHandler is looked up once here and reused when the button is clicked.
		menuHandler = MenuHandler.GetInstance();
	}

	private void btnPressedDown(buttonHandlerTutorial sender){
		gameObject.transform.renderer.enabled = false;

		if (down != null) {
			down.active = true;
		}
	}

	private void btnPressed(buttonHandlerTutorial sender) {
		sender.suppressClick();
		TouchHandler.CurrentCamera = null;
		menuHandler.endTutorial ();

	}
}
