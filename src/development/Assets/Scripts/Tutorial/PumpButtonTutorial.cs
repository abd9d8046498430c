/*
 * Acts as the tutorial pump button for player 3. Pressing moves the graphic to endPosition, and
 * releasing pumps the snail and moves the graphic back. Releasing also advances the tutorial from
 * phase 5 to 6, and from 6 to 7 once the mucus bar is at least 0.85 wide. Update finds the player
 * from the "ViewPlayer3" object and then eases the meter toward PumpedValue / pumpMaximumValue.
 */
using UnityEngine;

using AssemblyCSharp.Game;

public class PumpButtonTutorial : MonoBehaviour {

	public InitGameTutorial initGame;
	public ProgressBarBehaviour pumpMeter;
	public TutorialControl myControl;

	public float pumpMeterSmoothingfactor = 2f;
	
	private GameObject mucus;
	
	private int playerID;
	public GameObject moving;
	public Vector3 startPosition;
	public Vector3 endPosition;
	private Player myPlayer;


	// Use this for initialization
	void Start () {
		GameObject pumpMeterOuter = GameObject.Find ("pumpMeter");
		mucus = pumpMeterOuter.transform.FindChild("Body").gameObject;
		playerID = 3;
	}
	
	public void mouseup(){
		myPlayer.Pump ();
		// The pump timer is reset only while the pre-race countdown is still running.
		if (initGame.timeToRace > 0)
			myPlayer.ResetPumpTime ();

		switch (myControl.Phases) {
			case 5:
				myControl.Phases = 6;
				break;
			case 6:
				if(mucus.transform.localScale.x >= 0.85f){
					myControl.Phases = 7;
				}
				break;
		}



		moving.transform.localPosition = startPosition;
	}
	
	public void mousedown(){
		moving.transform.localPosition = endPosition;
	}

	void OnMouseDown(){
		mousedown ();
	}

	void OnMouseUp(){
		mouseup ();
	}
	
	// Update is called once per frame
	void Update () {
		if (MenuHandler.GetInstance () != null) {
			if (MenuHandler.GetInstance ().LoadedScene != MenuHandler.GetInstance ().tutorialSceneId) {
				return;
			}
		}


		if (myPlayer == null) {
			GameObject viewPlayerObject = GameObject.Find ("ViewPlayer" + playerID);
			ViewPlayerSkirmish viewPlayer = viewPlayerObject.GetComponent<ViewPlayerSkirmish> ();
			myPlayer = viewPlayer.Player;
		}

		else {
			// The meter closes a fraction of the gap each frame. With smoothing 2 and dt 0.02, it
			// moves 4% of the way to the target.
			pumpMeter.scale += (myPlayer.PumpedValue / initGame.pumpMaximumValue - pumpMeter.scale) * pumpMeterSmoothingfactor * Time.deltaTime;
		}
	}
}
