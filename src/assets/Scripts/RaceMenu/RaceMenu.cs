/*
 * Registers the race menu and its camera with MenuHandler at start, hiding the camera, and
 * rebuilds the race cards on each Initialize.
 */
using UnityEngine;
using AssemblyCSharp;


public class RaceMenu : MonoBehaviour {
    public Camera raceMenuCamera;
    private MenuHandler menuHandler;
    public RaceCardContainer cardContainer;
    public Footer footer;
    private bool isFirstInit = true;

    // Use this for initialization
    void Start()
    {
        this.menuHandler = MenuHandler.GetInstance();
        this.menuHandler.raceMenuCamera = this.raceMenuCamera;
        this.menuHandler.raceMenu = this;
        this.menuHandler.CheckInScene(this.menuHandler.raceMenuSceneId,gameObject);
        this.raceMenuCamera.enabled = false;
    }

    public void Initialize()
    {
        // Clearing the old cards first keeps a second Initialize from stacking a new card set on
        // top of the previous one.
        Reset();

        // Initializes the race cards based on TournamentControl's selected tournament type.
        this.cardContainer.Init();

        MenuHandler.Instance.footerProto.Refresh();
    }

    public void Reset()
    {
        this.cardContainer.Reset();
    }

}
