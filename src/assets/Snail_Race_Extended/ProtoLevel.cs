/*
 * Registers this level's two cameras and the level itself with the scene's MenuHandler, turns both
 * cameras off, and checks the scene in. The handler later calls Initialize, which forwards to the
 * assigned InitGame2.
 */
using UnityEngine;
using AssemblyCSharp;

public class ProtoLevel : MonoBehaviour 
{
    private MenuHandler menuHandler;

    public Camera gameCamera;
    public Camera buttonCamera;

    public InitGame2 initGame;

	// Use this for initialization
	void Start () 
    {
        // With no race start mode set, nothing registers with the handler, and the cameras are
        // left as they are.
        if (InitGame2.raceStartMode == default(RaceStartMode))
	        return;

        menuHandler = GameObject.Find("MenuHandler").GetComponent<MenuHandler>();
        menuHandler.protoLevelGameCamera = gameCamera;
        menuHandler.protoLevelButtonCamera = buttonCamera;
        menuHandler.protoLevel = this;
        this.gameCamera.enabled = this.buttonCamera.enabled = false;

        menuHandler.CheckInScene(menuHandler.protoLevelSceneId, this.gameObject);
	}
	
	//this is called by the MenuHandler when it is ready
	public void Initialize()
	{
        this.initGame.Initialize();
	}	
}
