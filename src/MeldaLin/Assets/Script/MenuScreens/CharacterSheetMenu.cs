/*
 * Registers the character sheet screen with the MenuHandler singleton on Start, handing over its
 * camera and itself, then hides that camera. Initialize later fills three text meshes from the
 * menu player's current snail, with the level derived from its experience points.
 */
using UnityEngine;
using AssemblyCSharp.Reference;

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

    public void Initialize()
    {
        AssemblyCSharp.DBObj.Snails snail = MenuPlayer.getMenuPlayerInstance().CurrentSnail;
        snailName.text = snail.Name;
        snailLevel.text = PlayerLevel.ConvertToLevel(snail.ExperiencePoints).ToString();
        snailXP.text = snail.ExperiencePoints.ToString();
    }
}
