/*
 * On start, registers its camera and itself with the MenuHandler found by name, checks in with the
 * handler under the credits scene id, and disables its camera.
 */
using UnityEngine;

public class CreditsMenu : MonoBehaviour {
	
	public Camera creditsMenuCamera;	
	private MenuHandler menuHandler;
	
	MenuHandler Handler{
		get{
			if (menuHandler==null)
				menuHandler = GameObject.Find("MenuHandler").GetComponent<MenuHandler>();
			return menuHandler;
		}
	}
	
	// Use this for initialization
	void Start () {
		
		Handler.creditsScreenCamera = creditsMenuCamera;
		Handler.creditsScreenMenu = this;
		Handler.CheckInScene(Handler.creditsScreenSceneId,gameObject);
		
		creditsMenuCamera.enabled = false;
	}
	
	public void Initialize(){}
}
