/*
 * Links a tutorial scene into the menu flow. When a race start mode is set, Start finds the
 * scene's cameras, its InitGameTutorial and the MenuHandler, then hands this component and both
 * cameras to the handler. Initialize forwards to InitGameTutorial.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    private MenuHandler menuHandler;

    public Camera gameCamera;
    public Camera buttonCamera;
    public InitGameTutorial initGame;

	// Use this for initialization
	void Start () {
        if (InitGameTutorial.raceStartMode != RaceStartMode.NONE)
        {
            gameCamera = GameObject.Find("/Main Camera").camera;
            buttonCamera = GameObject.Find("/Buttons_Camera").camera;
            initGame = GameObject.Find("/World").GetComponent<InitGameTutorial>();
            menuHandler = GameObject.Find("MenuHandler").GetComponent<MenuHandler>();
            menuHandler.tutorialGameCamera = gameCamera;
            menuHandler.tutorialButtonCamera = buttonCamera;
            menuHandler.tutorial = this;
            // Both cameras start disabled, after MenuHandler has received references to them.
            gameCamera.enabled = buttonCamera.enabled = false;
            menuHandler.CheckInScene(menuHandler.tutorialSceneId, gameObject);
        }
	}
	
	public void Initialize () {
        initGame.Initialize();
    }
}
