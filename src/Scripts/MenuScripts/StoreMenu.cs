/*
 * Registers the store camera and itself with MenuHandler on Start and leaves the camera disabled.
 * Initialize sets up the card container only on its first call, guarded by isInitialized, and
 * every call then refreshes the footer and activates the cards.
 */
using UnityEngine;

public class StoreMenu : MonoBehaviour
{
    // Public interface
    public Camera storeCamera;
    public StoreCardContainer cardContainer;

    MenuHandler menuHandler;
    bool isInitialized = false;
    
    /// <summary>
    /// Fetches the MenuHandler singleton on first access and caches it.
    /// </summary>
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

    // Use this for initialization
    void Start()
    {
        Handler.CheckInScene(Handler.storeMenuSceneId, gameObject);

        Handler.storeMenuCamera = storeCamera;
        Handler.storeMenu = this;

        this.storeCamera.enabled = false;
    }

    public void Initialize()
    {
        if (!this.isInitialized)
        {
            this.cardContainer.Init();
            this.isInitialized = true;
        }
        this.Activate();
    }

    public void Activate()
    {
        MenuHandler.Instance.footerProto.Refresh();
        this.cardContainer.Activate();
    }
}
