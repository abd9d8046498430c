/*
 * Registers its camera and itself with MenuHandler at Start and keeps the camera off until the
 * screen is shown. Initialize shows the current snail's unused attribute points, and Disable turns
 * the camera off again.
 */
using UnityEngine;

public class AttributeMenu : MonoBehaviour
{
    public Camera attributesCamera;
    public TextMesh unusedPoints;

    void Start()
    {
        MenuHandler handler = MenuHandler.GetInstance();
        handler.attributesScreenCamera = attributesCamera;
        handler.attributesMenu = this;
        handler.CheckInScene(handler.attributesScreenSceneId, gameObject);

        attributesCamera.enabled = false;
    }

    public void Initialize()
    {
        unusedPoints.text = MenuPlayer.getMenuPlayerInstance().CurrentSnail.UnUsedAttributePoints.ToString();
    }

    public void Disable()
    {
        attributesCamera.enabled = false;
        // The AudioListener is switched off only if the camera has one.
        AudioListener listener = attributesCamera.GetComponent<AudioListener>();
        if (listener != null)
            listener.enabled = false;
    }
}
