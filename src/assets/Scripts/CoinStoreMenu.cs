using UnityEngine;

/// <summary>
/// Root of the coin store scene: registers its camera with the MenuHandler and checks the scene in; shows the store
/// with the footer's coin count refreshed (again after each purchase).
/// </summary>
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

	/// <summary>Shows the store.</summary>
	public void Initialize()
	{
		Activate();
	}

	/// <summary>Refreshes what depends on the coin count (the footer).</summary>
	public void Activate()
	{
		Handler.footerProto.Refresh();
	}
}
