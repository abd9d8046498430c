using UnityEngine;

/// <summary>
/// Root of the (legacy) snail select scene: registers its camera with the MenuHandler and checks the scene in; on
/// showing, lists the player's snails.
/// </summary>
public class CharacterSelectMenu : MonoBehaviour
{
	public Camera characterSelectCamera;
	public CaracterSheetSnail snailList;

	void Start()
	{
		MenuHandler handler = MenuHandler.GetInstance();
		handler.characterSelectCamera = characterSelectCamera;
		handler.characterSelectMenu = this;
		handler.CheckInScene(handler.characterSelectSceneId, gameObject);

		characterSelectCamera.enabled = false;
	}

	/// <summary>Lists the player's snails.</summary>
	public void Initialize()
	{
		snailList.Initialize();
	}
}
