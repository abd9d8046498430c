/*
 * Runs the result screen shown after a tournament. Start registers the screen and its camera with
 * MenuHandler, hides the camera and hooks up the continue button. Initialize dresses three snail
 * models: the player's current snail plus two fixed ones chosen by the last tournament. It also
 * swaps the menu music for a looping win effect. Continue moves on to skill selection and stops
 * that loop, so it relies on Initialize having stored the audio repository first.
 */
using AssemblyCSharp;
using UnityEngine;
using AssemblyCSharp.DBObj;

public class ResultScreenMenu : MonoBehaviour {
    public Camera resultScreenCamera;
    public BaseThreeStateButton	continueButton;
    public SetSnailPartsScript showedSnail1, showedSnail2, showedSnail3;
    private MenuHandler menuHandler;
    private MenuPlayer menuPlayer;
    private AudioClipRepository acr;
    // Use this for initialization
    void Start () {
		menuHandler = MenuHandler.GetInstance();
		menuHandler.resultScreenCamera = resultScreenCamera;
		menuHandler.resultScreenMenu = this;
		menuHandler.CheckInScene(menuHandler.resultScreenSceneId,gameObject);
        this.resultScreenCamera.enabled = false;
        menuPlayer = MenuPlayer.getMenuPlayerInstance();
        // Removing the handler before adding it keeps a repeated Start from subscribing twice, so
        // one click loads the scene only once.
        continueButton.clicked -= this.HandleContinueButtonclicked;
        continueButton.clicked += this.HandleContinueButtonclicked;
	}

    void HandleContinueButtonclicked (BaseThreeStateButton button)
    {
        // The jump to an existing screen is tried before LoadScene. The win loop is stopped
        // through acr, which is only assigned in Initialize.
        menuHandler.navigationManager.TryJumpingToExistingScreen(menuHandler.skillSelectionMenuSceneId);
        menuHandler.LoadScene(menuHandler.skillSelectionMenuSceneId);
        acr.removeFromLoop(acr.winScene, true);
    }
	
    public void Initialize()
    {
        // PartCodes index 1 is not read; indexes 0, 2, 3 and 4 fill head, shell, adornment and
        // extension in that order.
        showedSnail1.head = this.menuPlayer.CurrentSnail.PartCodes[0];
        showedSnail1.shell = this.menuPlayer.CurrentSnail.PartCodes[2];
        showedSnail1.adornment = this.menuPlayer.CurrentSnail.PartCodes[3]; 
        showedSnail1.extension = this.menuPlayer.CurrentSnail.PartCodes[4];


        var tc = TournamentControl.getInstance();
        // Each tournament number picks fixed part codes for the two other snails, with adornment
        // and extension left at 0. Any value other than 1 to 4 uses the same set as 4.
        switch (tc.LastTournament)
        {
            // In this case only the second snail is enlarged; the third keeps its current scale.
            case 1:
                showedSnail2.head = 7;
                showedSnail2.shell = 7;
                showedSnail2.adornment = 0;
                showedSnail2.extension = 0;
                // 4/3f forces float division, since 4/3 in integers is 1. A snail1 scale of (3, 3,
                // 3) gives (4, 4, 4).
                this.showedSnail2.transform.localScale = this.showedSnail1.transform.localScale*(4/3f);
                showedSnail3.head = 17;
                showedSnail3.shell = 16;
                showedSnail3.adornment = 0;
                showedSnail3.extension = 0;
                break;
            case 2:
                showedSnail2.head = 14;
                showedSnail2.shell = 14;
                showedSnail2.adornment = 0;
                showedSnail2.extension = 0;
                this.showedSnail2.transform.localScale = this.showedSnail1.transform.localScale*(4/3f);
                showedSnail3.head = 11;
                showedSnail3.shell = 11;
                showedSnail3.adornment = 0;
                showedSnail3.extension = 0;
                this.showedSnail3.transform.localScale = this.showedSnail1.transform.localScale*(4/3f);
                break;
            case 3:
                showedSnail2.head = 10;
                showedSnail2.shell = 10;
                showedSnail2.adornment = 0;
                showedSnail2.extension = 0;
                this.showedSnail2.transform.localScale = this.showedSnail1.transform.localScale*(4/3f);
                showedSnail3.head = 8;
                showedSnail3.shell = 8;
                showedSnail3.adornment = 0;
                showedSnail3.extension = 0;
                this.showedSnail3.transform.localScale = this.showedSnail1.transform.localScale*(4/3f);
                break;
            case 4:
                showedSnail2.head = 15;
                showedSnail2.shell = 15;
                showedSnail2.adornment = 0;
                showedSnail2.extension = 0;
                this.showedSnail2.transform.localScale = this.showedSnail1.transform.localScale*(4/3f);
                showedSnail3.head = 13;
                showedSnail3.shell = 13;
                showedSnail3.adornment = 0;
                showedSnail3.extension = 0;
                this.showedSnail3.transform.localScale = this.showedSnail1.transform.localScale*(4/3f);
                break;
            default:
                showedSnail2.head = 15;
                showedSnail2.shell = 15;
                showedSnail2.adornment = 0;
                showedSnail2.extension = 0;
                this.showedSnail2.transform.localScale = this.showedSnail1.transform.localScale*(4/3f);
                showedSnail3.head = 13;
                showedSnail3.shell = 13;
                showedSnail3.adornment = 0;
                showedSnail3.extension = 0;
                this.showedSnail3.transform.localScale = this.showedSnail1.transform.localScale*(4/3f);
                break;
        }

        // acr is cached here for HandleContinueButtonclicked, which removes the same winScene
        // loop.
        this.acr = AudioClipRepository.getInstance();
        // Stop Outside Music Loop
        acr.removeFromLoop(acr.menu_music, true);
        // Begin Race Win Sound FX
        acr.playAudioSource(acr.winScene, false, AudioType.EFFECTS);
        acr.putOnLoop(acr.winScene, true, AudioType.EFFECTS);
        
    }
}
