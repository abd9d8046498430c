/*
 * Runs the loading screen shown before a race or on return to the menu. Start registers the camera
 * and this component with the MenuHandler and keeps the click handler disabled. LoadTheRace or
 * LoadTheMenu then picks a random background, resets the bar to full width and sets
 * startProgressbar. Update shrinks the hider to zero once per load, and for a race it reveals the
 * continue button. That click hands TouchHandler the race camera and starts either the race or the
 * boss cut scene.
 */
using System;
using UnityEngine;

public class LoadGame : MonoBehaviour
{
	private void Start()
	{
		// Captured before any tween runs, so each load can restore the bar to its starting width.
		this.hiderInitScaleX = this.hider.transform.localScale.x;
		this.menuHandler = GameObject.Find("MenuHandler").GetComponent<MenuHandler>();
		this.menuHandler.loadGameCamera = this.loadGameCamera;
		this.menuHandler.loadGame = this;
		// Kept off here; MenuHandler holds a reference and controls when this camera shows.
		this.loadGameCamera.enabled = false;
		this.menuHandler.CheckInScene(this.menuHandler.loadGameSceneId, base.gameObject);
		// Clicks are ignored until a race load's bar has finished and Update re-enables them.
		this.myClick.isEnabled = false;
		this.myClick.mouseRaceUp += new RaceSkillButton.mouseUpRace(this.HandleMyClick);
	}

	private void HandleMyClick(string name)
	{
		RenderSettings.fog = true;
		// Turns off whichever camera TouchHandler tracks, plus its AudioListener if it has one,
		// before TouchHandler gets the race camera.
		if (TouchHandler.CurrentCamera != null)
		{
			TouchHandler.CurrentCamera.enabled = false;
			if (TouchHandler.CurrentCamera.GetComponent<AudioListener>() != null)
			{
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
			}
		}
		TouchHandler.CurrentCamera = this.menuHandler.RaceControl.CameraToTouchHandler;
		TouchHandler.getInstance().race_mode = true;
		// A boss race plays its cut scene and sets PlayingBossCutScene instead of calling
		// startGame.
		if (!this.menuHandler.RaceControl.IsBoss)
		{
			this.menuHandler.RaceControl.startGame();
		}
		else
		{
			this.menuHandler.RaceControl.playBossCutScene(this.menuHandler.RaceControl.BossId);
			this.menuHandler.RaceControl.PlayingBossCutScene = true;
		}
	}

	public void Initialize()
	{
		// Sets the hider's x scale to a fixed 1, not to the captured hiderInitScaleX.
		this.hider.transform.localScale = new Vector3(1f, this.hider.transform.localScale.y, this.hider.transform.localScale.z);
	}

	private void Update()
	{
		if (this.audioRepo == null)
		{
			this.audioRepo = AudioClipRepository.getInstance();
		}
		if (this.startProgressbar)
		{
			// Starts the tween only once per load; without this guard every frame would restart
			// it. For example, a progressBarFinishTime of 2 shrinks the hider from its initial x
			// to 0 over 2 seconds.
			if (!this.isProgressBarMoving)
			{
				this.isProgressBarMoving = true;
				iTween.ScaleTo(this.hider.gameObject, iTween.Hash(new object[]
				{
					"x",
					0,
					"time",
					this.progressBarFinishTime,
					"EaseType",
					this.progressBarEaseType
				}));
			}
			// Completion is detected only when the tweened x is exactly zero.
			if (this.hider.transform.localScale.x == 0f)
			{
				this.progressBarFinished = true;
			}
			if (this.progressBarFinished && this.isRaceLoaded)
			{
				// Only a race load reveals the continue button, hides the snail and accepts the
				// click; a menu load just stops the bar.
				if (this.isRaceLoading)
				{
					this.continueButton.gameObject.SetActiveRecursively(true);
					this.snailOnScene.active = false;
					this.myClick.isEnabled = true;
				}
				this.isProgressBarMoving = false;
				this.startProgressbar = false;
			}
		}
	}

	public void LoadTheRace()
	{
		this.isRaceLoading = true;
		// The integer overload excludes the upper bound, so the index is 0 to 3 and picks one of
		// four textures.
		this.myTexture = UnityEngine.Random.Range(0, 4);
		switch (this.myTexture)
		{
		case 0:
			this.background.GetComponent<MeshRenderer>().material.mainTexture = this.shakeLoadTexture;
			break;
		case 1:
			this.background.GetComponent<MeshRenderer>().material.mainTexture = this.skillLoadTexture;
			break;
		case 2:
			this.background.GetComponent<MeshRenderer>().material.mainTexture = this.mapLoadTexture;
			break;
		case 3:
			this.background.GetComponent<MeshRenderer>().material.mainTexture = this.buffLoadTexture;
			break;
		default:
			this.background.GetComponent<MeshRenderer>().material.mainTexture = this.buffLoadTexture;
			break;
		}
		this.snailOnScene.active = true;
		this.startProgressbar = true;
		this.progressBarFinished = false;
		this.continueButton.gameObject.SetActiveRecursively(false);
		this.isProgressBarMoving = false;
		this.hider.transform.localScale = new Vector3(this.hiderInitScaleX, this.hider.transform.localScale.y, this.hider.transform.localScale.z);
		// RaceControl.Initialize runs synchronously between these two assignments, so Update sees
		// the race as loaded in the same frame this method returns.
		this.isRaceLoaded = false;
		this.menuHandler.RaceControl.Initialize();
		this.isRaceLoaded = true;
		this.myClick.isEnabled = false;
	}

	public void LoadTheMenu()
	{
		this.isRaceLoading = false;
		this.myTexture = UnityEngine.Random.Range(0, 4);
		switch (this.myTexture)
		{
		case 0:
			this.background.GetComponent<MeshRenderer>().material.mainTexture = this.shakeLoadTexture;
			break;
		case 1:
			this.background.GetComponent<MeshRenderer>().material.mainTexture = this.skillLoadTexture;
			break;
		case 2:
			this.background.GetComponent<MeshRenderer>().material.mainTexture = this.mapLoadTexture;
			break;
		case 3:
			this.background.GetComponent<MeshRenderer>().material.mainTexture = this.buffLoadTexture;
			break;
		default:
			this.background.GetComponent<MeshRenderer>().material.mainTexture = this.buffLoadTexture;
			break;
		}
		this.snailOnScene.active = true;
		this.startProgressbar = true;
		this.progressBarFinished = false;
		this.continueButton.gameObject.SetActiveRecursively(false);
		this.isProgressBarMoving = false;
		this.hider.transform.localScale = new Vector3(this.hiderInitScaleX, this.hider.transform.localScale.y, this.hider.transform.localScale.z);
	}

	/// <summary>
	/// Holds the bar's full width; the default of 1 is replaced in Start.
	/// </summary>
	private float hiderInitScaleX = 1f;

	public Camera loadGameCamera;

	public GameObject background;

	public GameObject snailOnScene;

	public MeshRenderer continueButton;

	public Texture shakeLoadTexture;

	public Texture skillLoadTexture;

	public Texture buffLoadTexture;

	public Texture mapLoadTexture;

	public GameObject hider;

	public float progressBarFinishTime;

	public iTween.EaseType progressBarEaseType;

	public RaceSkillButton myClick;

	private bool progressBarFinished;

	private bool startProgressbar;

	private bool isRaceLoaded;

	private MenuHandler menuHandler;

	private float movementSpeed;

	private int myTexture;

	private AudioClipRepository audioRepo;

	private bool isProgressBarMoving;

	private bool isRaceLoading;
}
