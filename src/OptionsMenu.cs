/*
 * Wires the options screen into the shared MenuHandler and keeps the music volume saved. Start
 * registers this menu and its camera with the handler, hides the camera and listens to the volume
 * slider. Initialize hooks up the credits button and moves the slider to the stored volume. Each
 * slider change stores the new fraction, applies it to the music and saves it.
 */
using UnityEngine;
using System;
using AssemblyCSharp.DBObj;

public class OptionsMenu : MonoBehaviour {
    public Camera	optionsCamera;
    private MenuHandler menuHandler;
    public 	VolumeControl	volumeControl;
    public 	BaseThreeStateButton	creditsButton;
    // Use this for initialization
    void Start () {
        // Any exception in this block, including a null slider reference, produces the same log
        // message and skips the remaining steps.
        try 
        {
            this.menuHandler = GameObject.Find("MenuHandler").GetComponent<MenuHandler>();
            this.menuHandler.optionsCamera = this.optionsCamera;
            this.menuHandler.optionsMenu = this;
            this.optionsCamera.enabled = false;
            this.menuHandler.CheckInScene(this.menuHandler.optionsSceneId,gameObject);
            volumeControl.OnVolumeChanged += volumeChanged;
        } 
        catch (Exception)
        {
            Debug.Log("An error occured during search for MenuHandler!");
        }
    }
    public void Initialize()
    {
        creditsButton.clicked += creditsButtonClicked;
        // MusicVolume is held as a fraction and the slider works in percent, so 0.4 becomes 40.
        // SetVolume does not raise OnVolumeChanged, so this call triggers no save.
        volumeControl.SetVolume((int)(OtherOptions.getInstance().MusicVolume*100));
    }
    private void volumeChanged(VolumeControl sender)
    {
        OtherOptions oo = OtherOptions.getInstance();
        SoundManager.SetVolumeMusic(oo.MusicVolume =  sender.percent / 100f);
        oo.save();
    }
    private void creditsButtonClicked(BaseThreeStateButton b) {
        menuHandler.LoadScene(menuHandler.creditsScreenSceneId);
        
    }
}
