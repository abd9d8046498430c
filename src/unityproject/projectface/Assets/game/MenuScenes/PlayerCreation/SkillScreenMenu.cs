/*
 * Registers this menu and its camera with the MenuHandler object found by name, and checks the
 * scene in. Its back button returns to the skill tree scene. Initialize passes straight through to
 * the skill detail view.
 */
using UnityEngine;

public class SkillScreenMenu : MonoBehaviour {

	public BaseThreeStateButton backButton;
	public Camera skillScreenCamera;
	
	private MenuHandler menuHandler;
	
	public CreateSkillScene createSkillScene;
	
	void Start () {
		// GameObject.Find returns null when no object is named "MenuHandler", so this scene
		// expects that object to be loaded already.
		menuHandler = GameObject.Find("MenuHandler").GetComponent<MenuHandler>();
		menuHandler.skillScreenCamera = skillScreenCamera;
		menuHandler.skillScreenMenu = this;
		menuHandler.CheckInScene(menuHandler.skillScreenSceneId, gameObject);
		
		backButton.clicked += new BaseThreeStateButton.Clicked(backButtonClicked);
	}
	
	public void Initialize() {
		createSkillScene.Initialize();
	}
	
	private void backButtonClicked(BaseThreeStateButton b)
	{
		menuHandler.LoadScene(menuHandler.skillTreeSceneId);
	}
}
