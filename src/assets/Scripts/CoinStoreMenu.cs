/*
 * Registers the coin store screen with the MenuHandler singleton on Start and then hides its
 * camera. Initialize and Activate both refresh the handler's footer, and the handler is fetched
 * once and cached on first access.
 */
using UnityEngine;

public class CoinStoreMenu : MonoBehaviour
{
	public Camera coinStoreCamera;

	private MenuHandler menuHandler;

	private MenuHandler Handler
	{
		get
		{
			if (menuHandler == null)
			{
				menuHandler = MenuHandler.GetInstance();
			}
			return menuHandler;
		}
	}

	void Start()
	{
		Handler.coinStoreMenuCamera = coinStoreCamera;
		Handler.coinStoreMenu = this;
		Handler.CheckInScene(Handler.coinStoreMenuSceneId, gameObject);

		coinStoreCamera.enabled = false;
	}

	public void Initialize()
	{
		Activate();
	}

	public void Activate()
	{
		Handler.footerProto.Refresh();
	}
}
