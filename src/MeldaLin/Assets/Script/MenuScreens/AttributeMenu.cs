using UnityEngine;

/// <summary>
/// Root of the (legacy) attributes scene: registers its camera with the MenuHandler and checks the scene in; on
/// showing, writes the current snail's unused attribute points; hidden again when the character sheet opens.
/// </summary>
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

	/// <summary>Shows the current snail's unused attribute points.</summary>
	public void Initialize()
	{
		unusedPoints.text = MenuPlayer.getMenuPlayerInstance().CurrentSnail.UnUsedAttributePoints.ToString();
	}

	/// <summary>Hides the screen: its camera and listener off.</summary>
	public void Disable()
	{
		attributesCamera.enabled = false;
		AudioListener listener = attributesCamera.GetComponent<AudioListener>();
		if (listener != null)
			listener.enabled = false;
	}
}
