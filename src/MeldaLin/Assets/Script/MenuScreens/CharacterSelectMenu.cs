/*
 * Registers its camera and itself with MenuHandler at Start, keeping the camera off; Initialize
 * passes on to snailList.Initialize.
 */
using UnityEngine;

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

    public void Initialize()
    {
        snailList.Initialize();
    }
}
