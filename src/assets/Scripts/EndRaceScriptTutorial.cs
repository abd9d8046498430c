/*
 * Runs the tutorial's finish sequence once the player on field 3 has finished: it sets tutorial
 * phase 19, makes the main camera full screen, and turns off its follow and shake scripts in
 * favour of a five-second interpolated move behind the finish line. It also starts interpolation
 * on every listed moving object, and the results button ends the tutorial through MenuHandler.
 */
using UnityEngine;
using AssemblyCSharp.Game;
using System.Collections.Generic;
using AssemblyCSharp;

public class EndRaceScriptTutorial : MonoBehaviour 
{
	public InterpolateCameraScript endRaceCamera;
	public buttonHandler resultsButton;
	public List<InterpolateCameraScript> myMovingObjects;
	public Camera buttonCamera;
	public TutorialControl myControl;
	public GameObject mainCamera;
	public float timeToRotate = 3;
	private bool doOnce=true;
	
	private Vector3 moveTo = new Vector3(20.02462f, 4.487164f, 384.0676f);
	private Vector3 moveFrom = new Vector3(25.0f,9,369.17f);
	private Vector3 rotateTo = new Vector3(38.60341f, 199.951f,2.614588f);
	private Vector3 rotateFrom = new Vector3(45, 318, 0);
	private float totalTime = 5;
	
	private bool startInterpolate = true;


	// Use this for initialization
	void Start () 
	{
		resultsButton.OnClick += new buttonHandler.buttonEvent(endRace);
	}
	
	private Player myPlayer = null;
	// Update is called once per frame
	void Update () 
	{
		// When a MenuHandler exists, nothing runs outside the tutorial scene; without one, Update
		// goes past this check.
		if(MenuHandler.GetInstance() != null)
		{
			if(MenuHandler.GetInstance().LoadedScene != MenuHandler.GetInstance().tutorialSceneId)
			{
				return;
			}
		}
		
		// The player is looked up lazily and looked up again each frame until field 3 has one.
		if(myPlayer == null)
		{
			myPlayer = Map.getGlobalReference().GetField(3).MyPlayer;
			if(myPlayer == null)
			{
				return;	
			}
		}	

		// startInterpolate turns false at the end of this block and is never set back, so the
		// sequence runs once per component.
		if(myPlayer.FinishedTheRace && startInterpolate)
		{
			if(doOnce==true){
				myControl.Phases= 19;
				
				doOnce=false;
			}
			mainCamera.camera.rect = new Rect(0,0,1,1);
			moveCameraBehindTheFinishLine();
			foreach(InterpolateCameraScript cameraScripts in myMovingObjects)
			{
				cameraScripts.EnableInterpolation = true;
			}
			
			startInterpolate = false;
		}	
	}
	
	// Button Handler for the ResultsNow button
	void endRace(buttonHandler sender) 
	{
		
		TouchHandler.CurrentCamera = null;
		sender.suppressClick(); // this prevents the initial call of this function
        MenuHandler.GetInstance().endTutorial();
		
	}
	
	void moveCameraBehindTheFinishLine()
	{
		
		ShakeCameraScript mainCameraShake = mainCamera.GetComponent<ShakeCameraScript>();
		CameraMoveForTest raceCameraScript = mainCamera.GetComponent<CameraMoveForTest>();
		
		raceCameraScript.enabled = false;
		mainCameraShake.enabled = false;
		
		// Both paths have two points, so the camera goes from moveFrom to moveTo while turning
		// from rotateFrom to rotateTo over totalTime seconds; ElapsedTime is set to 0 so the
		// timing starts from the beginning.
		InterpolateCameraScript cameraInterpolate = mainCamera.GetComponent<InterpolateCameraScript>();
		
		cameraInterpolate.pointsToFollowForPosition = new Vector3[]{ moveFrom, moveTo};
		cameraInterpolate.pointsToFollowForRotation = new Vector3[]{ rotateFrom, rotateTo};
		cameraInterpolate.ElapsedTime = 0;
		cameraInterpolate.totalTime = totalTime;
		cameraInterpolate.enabled = true;
		cameraInterpolate.EnableInterpolation = true;
	}
}
