using UnityEngine;
using AssemblyCSharp.Reference;

/// <summary>
/// Root of the (legacy) character sheet scene: registers its camera with the MenuHandler and checks the scene in; on
/// showing, writes the current snail's name, level and experience.
/// </summary>
public class CharacterSheetMenu : MonoBehaviour
{
	public Camera characterSheetCamera;
	public TextMesh snailName;
	public TextMesh snailLevel;
	public TextMesh snailXP;

	void Start()
	{
		MenuHandler handler = MenuHandler.GetInstance();
		handler.characterSheetCamera = characterSheetCamera;
		handler.characterSheetMenu = this;
		handler.CheckInScene(handler.characterSheetSceneId, gameObject);

		characterSheetCamera.enabled = false;
	}

	/// <summary>Shows the current snail.</summary>
	public void Initialize()
	{
		AssemblyCSharp.DBObj.Snails snail = MenuPlayer.getMenuPlayerInstance().CurrentSnail;
		snailName.text = snail.Name;
		snailLevel.text = PlayerLevel.ConvertToLevel(snail.ExperiencePoints).ToString();
		snailXP.text = snail.ExperiencePoints.ToString();
	}
}
