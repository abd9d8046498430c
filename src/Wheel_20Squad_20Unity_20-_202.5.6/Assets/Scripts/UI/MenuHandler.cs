/*
 * Switches the game between menu screens, the tutorial and the race, each held in a scene that is
 * loaded additively in the background. Callers ask for a screen with LoadScene, which only records
 * the target in loadLevel. Update then polls that scene's AsyncOperation and, once progress
 * reaches 1, calls the matching private loader. Each loader turns off the camera in
 * TouchHandler.CurrentCamera and its AudioListener, turns on its own, initializes its menu and
 * reparents the audio sources. Scene roots register through CheckInScene, so UnloadScene can later
 * destroy them and forget their load handles.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles menu parts.
/// </summary>
public class MenuHandler : MonoBehaviour
{
	/// <summary>
	/// Maps scene numbers to readable names for GetLevelNameByLevelNumber; RaceLevel uses the same
	/// -2 as RACE_LEVEL_NUMBER.
	/// </summary>
	public enum MenuSceneNames
	{
		RaceLevel = -2,
		Unspecified=-1,
		MainScreen=0,
		Main = 1,
		Options=2,
		Tournaments=3,
		Races=4,		
		LoadGame=5,
		Credits=6,
		SkillSelection=7,
		Tuning=8,
		CoinStore=9,
		Results=10
	}
	
	private const string TRIED_LOADING_SAME_MSG = "MenuHandler tried to load the same level that was already loaded: '{0}'. Returning.";
	/// <summary>
	/// Sentinel kept in loadedScene and lastLoadedScene while the race runs; it is negative, so it
	/// can never clash with a real scene index.
	/// </summary>
	private const int RACE_LEVEL_NUMBER = -2;
	
	/// <summary>
	/// While false, GetInstance returns null in silence when no MenuHandler object exists.
	/// </summary>
	private static bool SHOW_ERROR_ON_MISSING_INSTANCE = false;
	private static MenuHandler singleton_instance;
	
	#region Variables
	public Camera loadScreenCamera;
	public Camera mainMenuCamera;
	public MainMenu mainMenu;
	public Camera loadGameCamera;
	public LoadGame loadGame;
	public Camera optionsCamera;
	public OptionsMenu optionsMenu;
	public Camera characterSelectCamera;
	public CharacterSelectMenu characterSelectMenu;
	public Camera characterSheetCamera;
	public CharacterSheetMenu characterSheetMenu;
	public Camera skirmishSetupCamera;
	public SkirmishSetupMenu skirmishSetupMenu;
	public Camera protoLevelGameCamera;
	public Camera protoLevelButtonCamera;
	public ProtoLevel protoLevel;
	public Camera tutorialGameCamera;
	public Camera tutorialButtonCamera;
	public Tutorial tutorial;
	public Camera skillTreeCamera;
	public SkillTreeMenu skillTreeMenu;
	public Camera skillScreenCamera;
	public SkillScreenMenu skillScreenMenu;
	public Camera resultScreenCamera;
	public ResultScreenMenu resultScreenMenu;
	public Camera creditsScreenCamera;
	public CreditsMenu creditsScreenMenu;
	public Camera achievementsScreenCamera;
	public Camera attributesScreenCamera;
	public AttributeMenu attributesMenu;
	public Camera tournamentMenuCamera;
	public TournamentMenu tournamentMenu;
	public Camera raceMenuCamera;
	public RaceMenu raceMenu;
	public Camera skillSelectionMenuCamera;
	public SkillSelectionMenu skillSelectionMenu;
	public Camera customizeMenuCamera;
	public CharacterCreateMenu customizeMenu;
	public Camera storeMenuCamera;
	public StoreMenu storeMenu;
	public Camera coinStoreMenuCamera;
	public CoinStoreMenu coinStoreMenu;
	public EndscreenController currentEndScreenController;
	
	public GameObject loadScreenDisposableElementsRoot;
	public LoadScreenBehaviour[] loadScreens;	
	
	// Anchoring
	[System.Serializable]
	public class Anchoring {
		/// <summary>
		/// Three viewport offsets for GUIAnchor, set in the inspector; only noAdPreset is read in
		/// this class.
		/// </summary>
		public GUIAnchor.ViewPortOffset noAdPreset = new GUIAnchor.ViewPortOffset();
		public GUIAnchor.ViewPortOffset topAdPreset = new GUIAnchor.ViewPortOffset();
		public GUIAnchor.ViewPortOffset bottomAdPreset = new GUIAnchor.ViewPortOffset();
	}
	public Anchoring anchoring = new Anchoring();

	public static string androidMoreGamesURL = "http://play.google.com/store/apps/developer?id=ExampleStudio";
	/// <summary>
	/// Menu scene ids that are preloaded together and unloaded together when entering the race;
	/// Initialize fills it twice.
	/// </summary>
	public int[] menuScenes;
	public Dictionary<int, string> menuScenes2;
	// There is a change to set the menu music off. True means it won't start even if the scene was just loaded.
	public bool turnOffMenuMusic = false;
	// True means that the race music will not start even though we load into the race scene.
	public bool turnOffRaceMusic = false;

	/// <summary>
	/// Every scene id defaults to -1, which PreloadScenes skips and LoadScene treats as "not set"
	/// instead of throwing.
	/// </summary>
	public int mainSceneId = -1;
	public int loadGameSceneId = -1;
	public int optionsSceneId = -1;
	public int characterSelectSceneId = -1;
	public int characterSheetSceneId = -1;
	public int skirmishSetupSceneId = -1;
	public int protoLevelSceneId = -1;
	public int tutorialSceneId = -1;
	public int skillTreeSceneId = -1;
	public int skillScreenSceneId = -1;
	public int resultScreenSceneId = -1;
	public int creditsScreenSceneId = -1;
	public int achivementsScreenSceneId = -1;
	public int attributesScreenSceneId = -1;
	public int tournamentMenuSceneId = -1;
	public int raceMenuSceneId = -1;
	public int skillSelectionMenuSceneId = -1;
	public int customizeMenuSceneId = -1;
	public bool isTuning = true;
	public int doneSceneId = -1;
	public int storeMenuSceneId = -1;
	public int coinStoreMenuSceneId = -1;
	public Footer footerProto;
	public Footer footerPrefab;
	
	private bool loadScreenActive = false;	
	/// <summary>
	/// Scene waiting to be shown; -1 means nothing is pending, and Update does nothing while it is
	/// negative.
	/// </summary>
	private int loadLevel = -1;
	/// <summary>
	/// Root object of each loaded scene, keyed by scene id, filled by CheckInScene and emptied by
	/// UnloadScene.
	/// </summary>
	public Dictionary<int, GameObject> scenes = new Dictionary<int, GameObject>(20);
	/// <summary>
	/// One load operation per scene id; an entry means the scene has been requested, and its
	/// progress drives both Update and GetProgress.
	/// </summary>
	private Dictionary<int,AsyncOperation> AsyncLoadObjects = new Dictionary<int,AsyncOperation>();
	/// <summary>
	/// Scene currently shown; the loaders compare against it to ignore repeated requests for the
	/// same screen.
	/// </summary>
	private int loadedScene = -1;
	/// <summary>
	/// LoadScene copies loadedScene here before queuing, so it holds the screen that was showing
	/// when the last switch was asked for.
	/// </summary>
	public int lastLoadedScene = -1;
	public AssemblyCSharp.NavigationManager navigationManager=new AssemblyCSharp.NavigationManager();
	private AudioClipRepository audioRepo;
	/// <summary>
	/// Set true by LoadRace after it destroys the footer and false by UnloadRace after it creates a
	/// new one, so the footer is destroyed at most once per race.
	/// </summary>
	private bool doResetAnchorRefresh = false;
	private bool gameLoadingScreenHasBeenDisposed = false;
	private bool isFooterDestroyed = false;
	
	/// <summary>
	/// Shared by CheckInScene and UnloadScene so the scenes dictionary and its matching load handle
	/// change together.
	/// </summary>
	private object lockRoot = new object();
	
	public int LastLoadedScene
	{
		get { return lastLoadedScene; }
	}
	
	private RaceController raceControl;
	public int LoadedScene
	{
		get{ return loadedScene;}
	}

	public bool LoadScreenActive
	{
		get{
			return loadScreenActive;
		}
	}

	public RaceController RaceControl
	{
		// Creates the RaceController on first access and adds it to this object, so later reads
		// return the same component.
		get{
			if(raceControl == null){
				raceControl = gameObject.AddComponent<RaceController>();
			}
			return raceControl;
		}
	}

	#endregion
	
	#region Singleton initialization
	/// <summary>
	/// Goes through GetInstance, so every access repeats the lookup while no instance has been
	/// found.
	/// </summary>
	public static MenuHandler Instance
	{
		get
		{
			return GetInstance();
		}
	}
	#endregion

	#region Begin and update methods
	void Start () 
	{
		
	}
	#endregion
	
	#region Update
	// Update is called once per frame
	void Update () 
	{
		// No pending scene request, so skip the polling.
		if(loadLevel<0)
			return;
		
		// LoadScene sets loadLevel even for ids that were never preloaded, so this waits instead
		// of reading a missing key.
		if(!AsyncLoadObjects.ContainsKey(loadLevel)){
			Debug.Log("Wait for loading level properly with "+loadLevel+" id.");
			return;
		}
		
		// Fetched lazily on the first poll; the loaders and LoadRace use audioRepo without a null
		// check, so they rely on this having run.
		if(audioRepo==null)
		{
			audioRepo=AudioClipRepository.getInstance();
		}
		
		float progress=AsyncLoadObjects[loadLevel].progress;
		
		// Progress reaches 1 only when the additive load is finished, so a loader never runs
		// against a half-loaded scene.
		if(progress>=1)
		{
			// Records the move in the navigation history once, so NavigateBack can return here
			// later.
			if(navigationManager.CurrentScreenID!=loadLevel)
				navigationManager.NavigatingToNewScreen(loadLevel);
			
			// Each loader that runs to the end clears loadLevel; the chain is checked in this
			// order, so if two ids share a value the first match wins.
			if(loadLevel==mainSceneId)
			{
				LoadMainMenu();
			}
			else if(loadLevel==loadGameSceneId)
			{
				LoadGameMenu();
			}
			else if(loadLevel==optionsSceneId)
			{
				LoadOptionsMenu();
			}
			else if(loadLevel==characterSelectSceneId)
			{
				LoadCharacterSelectMenu();
			}
			else if(loadLevel==customizeMenuSceneId)
			{
				LoadCustomizeMenu();
			}
			else if(loadLevel==skirmishSetupSceneId)
			{
				LoadSkirmishSetupMenu();
			}
			else if(loadLevel==characterSheetSceneId)
			{
				LoadCharacterScreenMenu();
			}
			else if(loadLevel==protoLevelSceneId)
			{
				LoadProtoRace();
			}
			else if(loadLevel==tutorialSceneId)
			{
				LoadTutorial();
			}
			else if(loadLevel==skillTreeSceneId)
			{
				LoadSkillTreeMenu();
			}
			else if(loadLevel==skillScreenSceneId)
			{
				LoadSkillScreenMenu();
			}
			else if(loadLevel==resultScreenSceneId)
			{
				LoadResultsScreen();
			}
			else if(loadLevel==attributesScreenSceneId)
			{
				LoadAttributesMenu();
			}
			else if(loadLevel==creditsScreenSceneId)
			{
				LoadCreditsMenu();
			}
			else if(loadLevel==achivementsScreenSceneId)
			{
			}
			else if(loadLevel==tournamentMenuSceneId)
			{
				LoadTournamentScreenMenu();
			}
			else if(loadLevel==raceMenuSceneId)
			{
				LoadRacesMenu();
			}
			else if(loadLevel==skillSelectionMenuSceneId)
			{
				LoadSkillSelectionMenu();
			}
			else if(loadLevel==storeMenuSceneId)
			{
				LoadStoreMenu();
			}
			else if(loadLevel==coinStoreMenuSceneId)
			{
				LoadCoinStoreMenu();
			}
			
			// Reached when no loader ran or a loader returned early without clearing loadLevel
			// (the main menu repeat guard), so the request is dropped and Update stops retrying it
			// every frame.
			if(loadLevel!=-1 && loadLevel!=RACE_LEVEL_NUMBER)
			{
				print("No handler written for this level("+loadLevel+")!");
				loadLevel=-1;
			}	
		}
	}

	#endregion
	
	/// <summary>
	/// True only while the customize screen is shown.
	/// </summary>
	public bool IsTuningScreen()
	{
		return this.loadedScene==customizeMenuSceneId;
	}
		
	#region Main Menu general scripts
	
	/// <summary>
	/// Startup sequence: preload the menu scenes behind load screen 0, hook its progress and
	/// success callbacks, then load options and start the plugins.
	/// </summary>
	private void Initialize()
	{
		// Low priority keeps background loading from stalling the frames that draw the load
		// screen.
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		LoadScreenBehaviour ls=null;
		
		menuScenes=new int[]{mainSceneId,loadGameSceneId,optionsSceneId,
			tournamentMenuSceneId,raceMenuSceneId,creditsScreenSceneId,
			skillSelectionMenuSceneId, customizeMenuSceneId, coinStoreMenuSceneId,
			resultScreenSceneId};
		
		// The load screen is handed this first array, so it watches the load-game scene as well.
		ls=PreloadScenes(menuScenes, 0, true);
		// Keeps the results screen out of back navigation.
		navigationManager.screenBlackList.Add(resultScreenSceneId);
		ls.GetProgressFunction+=new LoadScreenBehaviour.GetProgress(this.GetProgress);
		// FirstStart runs when the load screen reports success and shows the main menu.
		ls.LoadSuccessFunction+=new LoadScreenBehaviour.LoadSuccess(this.FirstStart);
		
		// The field is replaced without loadGameSceneId, so later UnloadScenes(menuScenes) calls
		// leave the load-game scene loaded, while the load screen keeps the first array.
		menuScenes=new int[]{mainSceneId, optionsSceneId,tournamentMenuSceneId,raceMenuSceneId,
			creditsScreenSceneId, skillSelectionMenuSceneId, customizeMenuSceneId,
			coinStoreMenuSceneId, resultScreenSceneId};
		
		AssemblyCSharp.DBObj.OtherOptions.getInstance().load();
		PluginManager.Instance.InitializePlugins();		
	}
	
	/// <summary>
	/// Leaves the menus for the race: drops any pending menu load, hands audio and input to the
	/// load-game camera, starts the race load through loadGame, then unloads the menu scenes.
	/// </summary>
	public void LoadRace()
	{
		// Cancels any queued menu switch so Update cannot show a menu over the race.
		loadLevel = -1;
		
		// Entering the race twice is ignored unless RaceController is restarting it, in which case
		// the same state is rebuilt.
		if(loadedScene == RACE_LEVEL_NUMBER && !RaceControl.isRestarting)
		{
			Debug.LogWarning(string.Format(TRIED_LOADING_SAME_MSG, loadedScene));
			return;
		}
		
		loadedScene = RACE_LEVEL_NUMBER;
		lastLoadedScene = RACE_LEVEL_NUMBER;
		
		TouchHandler.getInstance().enableMultiTouch = true;
		
		if(!isFooterDestroyed)
		{
			// Immediate destruction removes the footer within this frame; the flag stops a second
			// attempt on restart, since the reference is then gone.
			DestroyImmediate(footerProto.gameObject);
			isFooterDestroyed = true;
		}
		
		// Only one camera and one AudioListener should stay active, so the current ones are turned
		// off before loadGameCamera takes over.
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		TFontRepository.getInstance().ClearInstance();
	
		// Destroys every object tagged MeshBuilder before the race loads.
		GameObject[] builders=GameObject.FindGameObjectsWithTag("MeshBuilder");
		if(builders!=null)
			foreach(GameObject builder in builders)
				Destroy(builder);
		
		

		loadGameCamera.enabled=true;
		loadGameCamera.GetComponent<AudioListener>().enabled = true;
		TouchHandler.CurrentCamera=loadGameCamera;

		// Audio sources follow the active camera so they stay where the listener is.
		audioRepo.setParentObjectForSources(loadGameCamera.transform);
				
		ScreenFader.ResetFading();

		loadGame.LoadTheRace();	
				
		// Unloads last, after the race load has started, so the scene roots are destroyed on a
		// staggered timer.
		UnloadScenes(menuScenes);
	}
	
	/// <summary>
	/// Called by a scene when its root is ready; a root already registered under the same id is
	/// destroyed and replaced, so each id keeps one root.
	/// </summary>
	public void CheckInScene(int sceneId, GameObject sceneObject){
		lock(lockRoot){
			if(scenes.ContainsKey(sceneId)){
				Destroy(scenes[sceneId]);
				scenes.Remove(sceneId);
			}
			
			scenes[sceneId] = sceneObject;
		}
	}

	/// <summary>
	/// Starts an additive async load for each id greater than 0 that has no operation yet, so ids
	/// of 0 or -1 and repeated ids are skipped. The load screen at loadScreenId is given the full
	/// array either way, and it is returned so the caller can hook callbacks.
	/// </summary>
	public LoadScreenBehaviour PreloadScenes(int[] scenes, int loadScreenId, bool activateLoadScreen)
	{
		LoadScreenBehaviour ls=loadScreens[loadScreenId];
		// Pairs with the load screen's Activate flag: false preloads silently, as
		// LoadCharacterScreenMenu does.
		loadScreenActive=activateLoadScreen;
		foreach(int Id in scenes)
		{
			if(!AsyncLoadObjects.ContainsKey(Id) && Id>0)
				AsyncLoadObjects[Id]=Application.LoadLevelAdditiveAsync(Id);
		}
		
		ls.Activate(scenes,activateLoadScreen);
		return ls;
	
	}
	/// <summary>
	/// Looks up the object named "MenuHandler" and caches its component. When Find returns null,
	/// GetComponent throws NullReferenceException, which is caught, so the result stays null and
	/// the lookup repeats on the next call.
	/// </summary>
	public static MenuHandler GetInstance()
	{
		if(singleton_instance == null)
		{
			try{	
				singleton_instance = GameObject.Find("MenuHandler").GetComponent<MenuHandler>();
			}catch(System.NullReferenceException){
				if(SHOW_ERROR_ON_MISSING_INSTANCE){
					Debug.LogError("Unable to find MenuHandler");
				}
			}
		}
		
		return singleton_instance;
	}
	
	/// <summary>
	/// True when every tracked load has reached progress 1, and also when nothing is tracked.
	/// </summary>
	public bool IsReady()
	{
		foreach(KeyValuePair<int, AsyncOperation> op2 in AsyncLoadObjects)
		{
			if(op2.Value.progress<1)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Scores loading as average progress times the fraction of scenes both done and registered.
	/// For two scenes at 1 and 0.5, with only the first registered, (1.5 / 2) * (1 / 2) = 0.375.
	/// Ids that were never requested add 0 to both sums, and a null or empty list returns 100.
	/// </summary>
	public float GetProgress(int[] scenes)
	{
		if(scenes==null)
			return 100;

		if(scenes.Length==0)
			return 100;

		float progress=0;
		float loadedScenes=0;
		float scensesLen=scenes.Length;
		foreach(int scene in scenes)
		{
			if(AsyncLoadObjects.ContainsKey(scene))
			{
				progress+=AsyncLoadObjects[scene].progress;
				
				// A scene counts as loaded only once its root has checked in through CheckInScene,
				// not just when its async load is done.
				if(AsyncLoadObjects[scene].progress>=1 && this.scenes.ContainsKey(scene))
					loadedScenes++;
			}
		}

		return progress/scensesLen*(loadedScenes/scensesLen);

	}
	
	/// <summary>
	/// Only queues the switch; Update performs it once the scene's load is done. Any id other than
	/// -1 must have been preloaded, or this throws.
	/// </summary>
	public void LoadScene(int sceneId)
	{
		// Copied before loadLevel changes, so the previous screen is kept even if the call throws.
		lastLoadedScene = loadedScene;
		loadLevel=sceneId;

		if(!AsyncLoadObjects.ContainsKey(sceneId))
		{
			if(sceneId!=-1)
			{
				throw new System.Exception("Problem with loading:"+sceneId);
			}
			else
			{
				Debug.LogWarning("Scene id is not set!");
			}
		}
	}
	
	public void NavigateBack()
	{
		// The navigation manager picks the previous screen id, and it is queued like any other
		// request.
		LoadScene(navigationManager.NavigateBack());
	}
	
	public void NavigateBackWithExceptions(List<int> exceptionSceneIDs)
	{
		LoadScene(navigationManager.NavigateBackWithExceptions(exceptionSceneIDs));
	}
	
	/// <summary>
	/// Leaves the race for the menus: preloads the menu scenes behind load screen 0, hides it once
	/// they are in, rebuilds the footer, turns multitouch off, stops all audio and starts menu
	/// music with fog off.
	/// </summary>
	public void UnloadRace()
	{
		if(raceMenuCamera != null)
		{
			raceMenuCamera.enabled = false;
			raceMenuCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		// loading all menu scenes.
		LoadScreenBehaviour preloadedLoadScreen = PreloadScenes(menuScenes, 0, true);
		// DeactivateLoadScreen also calls Update, so a pending menu switch can run in the same
		// frame the loads finish.
		preloadedLoadScreen.LoadSuccessFunction += this.DeactivateLoadScreen;
		
		// The footer LoadRace destroyed is rebuilt from the prefab and the flag is reset so the
		// next race can destroy it again.
		footerProto = Instantiate(footerPrefab) as Footer;
		isFooterDestroyed = false;
		
		loadGame.LoadTheMenu();
		TouchHandler.getInstance().enableMultiTouch = false;

	
		audioRepo.StopAllAudioSources();
		SoundManager.PlayConnection("Menu_Music", false, 0);
		RenderSettings.fog = false;
	}
	
	/// <summary>
	/// Prepares a restart: turns off the race menu camera and its listener, clears race mode on
	/// input and stops all audio, leaving the scenes loaded.
	/// </summary>
	public void RestartRace()
	{
		if(raceMenuCamera != null)
		{
			raceMenuCamera.enabled = false;
			raceMenuCamera.GetComponent<AudioListener>().enabled = false;
		}
		TouchHandler.getInstance().race_mode = false;
		audioRepo.StopAllAudioSources();
	}
	
	/// <summary>
	/// Load-screen callback: clears the active flag, queues the race scene, hides the screen, then
	/// calls Update at once so the switch happens this frame if the scene is already loaded.
	/// </summary>
	public void startGame(LoadScreenBehaviour ls)
	{
		loadScreenActive=false;
		LoadScene(protoLevelSceneId);
		ls.Deactivate(false);
		Update();
	}
	
	/// <summary>
	/// Same sequence as startGame, but queues the tutorial scene.
	/// </summary>
	public void startTutorial(LoadScreenBehaviour ls)
	{
		loadScreenActive=false;
		LoadScene(tutorialSceneId);
		ls.Deactivate(false);
		Update();
	}
	
	/// <summary>
	/// Destroys scenes on a stagger, one frame at 30 fps apart: three ids are destroyed after about
	/// 0.033, 0.067 and 0.1 seconds, spreading the cost over several frames.
	/// </summary>
	public void UnloadScenes(int[] sceneIds)
	{
		// Audio sources move to the load-screen camera first so they are not destroyed along with
		// a scene's objects.
		AudioClipRepository.getInstance().setParentObjectForSources(loadScreenCamera.transform);
		float time=1f/30f;
		foreach(int sceneId in sceneIds)
		{
			UnloadScene(sceneId, time);
			time+=1f/30;
		}
		// Asked for right after scheduling, while the timed destroys are still pending.
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Used in endTutorial()
	/// </summary>
	public void destroyNonMenuObjcts()
	{
		// Deactivates every object outside the Menu and Sides layers at once, then destroys the
		// ones that were active in timed batches. Each batch has just over a tenth of the list:
		// with 100 objects, batches of 11 go at 0.01, 0.06, 0.11 seconds and so on; with under 10
		// objects each one gets its own 0.05 second step.
		float time=0.01f;
		int i=0;
		GameObject[] gameObjs = FindObjectsOfType(typeof (GameObject)) as GameObject[];
		List<GameObject> list = new List<GameObject>(gameObjs.Length);
		foreach (GameObject go in gameObjs) {
			try
			{
				if(go.layer != LayerMask.NameToLayer("Menu") && go.layer != LayerMask.NameToLayer("Sides"))
				{
					// Only objects that were active are kept for destruction; inactive ones are
					// just deactivated.
					if(go.active) 
					{
						list.Add(go);
					}
					go.SetActiveRecursively(false);
				}
			}catch(System.Exception){}			
		}
		// then delete them
		foreach (GameObject go in list) {
			Destroy(go,time);
			i++;
			if(i>list.Count/10)
			{
				time+=0.05f;
				i=0;
			}
		}
		Resources.UnloadUnusedAssets();
	}
	/// <summary>
	/// Loads character sheet to let player think what to do next
	/// </summary>
	public void endTutorial()
	{
		// Audio moves to the load-screen camera before the tutorial's objects go, the tutorial
		// scene is unloaded, leftover objects outside the menu layers are cleared, and only then
		// is the character sheet queued.
		AudioClipRepository.getInstance().setParentObjectForSources(loadScreenCamera.transform);
		UnloadScenes(new int[]{tutorialSceneId});
		destroyNonMenuObjcts();
		LoadScene(characterSheetSceneId);
	}
	
	/// <summary>
	/// Returns the enum name for a number or "Unspecified" when none matches: 4 gives "Races", -2
	/// gives "RaceLevel", 11 gives "Unspecified".
	/// </summary>
	public string GetLevelNameByLevelNumber(int number)
	{
		MenuSceneNames sceneName = MenuSceneNames.Unspecified;
		
		if(System.Enum.IsDefined(typeof(MenuSceneNames), number))
		{
			sceneName = (MenuSceneNames)number;
		}
		
		return sceneName.ToString();
	}
	
	/// <summary>
	/// Success callback hooked in Initialize; shows the main menu through the same steps as
	/// startGame.
	/// </summary>
	private void FirstStart(LoadScreenBehaviour ls)
	{
		// this function is called once after returning from the intro screen the first time
		loadScreenActive=false;
		LoadScene(mainSceneId);
		ls.Deactivate(false);
		Update();
		
		FlurryManager.LogEvent("app_launch");
	}

	/// <summary>
	/// Deactivates the load screen.
	/// </summary>
	public void DeactivateLoadScreen(LoadScreenBehaviour ls)
	{
		// Clears the flag before hiding the screen, then calls Update so a queued scene can be
		// shown at once.
		loadScreenActive=false;
		ls.Deactivate(false);
		Update();
	}

	#endregion
	
	#region Anchoring GUI methods
	
	public void SetAnchorOffset(GUIAnchor.ViewPortOffset preset)
	{
		GUIAnchor.viewPortOffset = anchoring.noAdPreset;
	}
	
	public void SetFooter(Camera anchorCamera)
	{
		SetFooter(anchorCamera, false);
	}
	
	/// <summary>
	/// The footer is anchored to the given camera, and its skill part is active only outside
	/// skill-selection mode.
	/// </summary>
	public void SetFooter(Camera anchorCamera, bool skillSelectionMode)
	{
		footerProto.SetAnchors(anchorCamera);
		
		footerProto.isSkillActive = !skillSelectionMode;
	}
	#endregion
	
	#region Scene loaders
	/// <summary>
	/// Main menu loader. A repeat request returns before loadLevel is cleared, which Update then
	/// clears. The first time through it gives the load screen the hider from LoadGameScreen and
	/// the load-game camera, and destroys the disposable load-screen elements.
	/// </summary>
	private void LoadMainMenu()
	{
		if(loadedScene == mainSceneId)
		{
			Debug.LogWarning(string.Format(TRIED_LOADING_SAME_MSG, loadedScene));
			return;
		}
		
		loadedScene = mainSceneId;
		loadLevel=-1;
		// Both menus are initialized before the camera switch.
		mainMenu.Initialize();
		MenuPlayer.getMenuPlayerInstance().Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		mainMenuCamera.GetComponent<AudioListener>().enabled = true;
		TouchHandler.CurrentCamera=mainMenuCamera;
		mainMenuCamera.enabled=true;
		mainMenuCamera.GetComponent<AudioListener>().enabled = true;
				
		if(!turnOffMenuMusic)
			SoundManager.PlayConnection("Menu_Music", false, 0);
		
		audioRepo.setParentObjectForSources(mainMenuCamera.transform);
		
		// The flag is only read here, so this hand-over and the destroy run every time the main
		// menu loads.
		if(!gameLoadingScreenHasBeenDisposed)
		{
			GameObject minigameSimulatedHider=TransformExtensions.FindRecursively(GameObject.Find("LoadGameScreen").transform, "Hider").gameObject;
			LoadScreen1 ls = GameObject.Find("LoadScreen").GetComponent<LoadScreen1>();
			ls.hider = minigameSimulatedHider;
			ls.myCamera = this.loadGameCamera;
			
			Object.Destroy(loadScreenDisposableElementsRoot);
		}
	}
	
	/// <summary>
	/// No repeat guard: a second request reinitializes the load-game screen and switches to its
	/// camera again.
	/// </summary>
	private void LoadGameMenu()
	{		
		loadLevel=-1;
		loadGame.Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		TouchHandler.CurrentCamera=loadGameCamera;
		
		loadGameCamera.enabled=true;
		loadGameCamera.GetComponent<AudioListener>().enabled = true;
		
		loadedScene=loadGameSceneId;
		Debug.Log("audio kapcs:");
		Debug.Log(loadGameCamera.GetComponent<AudioListener>().enabled.ToString());
		audioRepo.setParentObjectForSources(loadGameCamera.transform);
	}
	
	/// <summary>
	/// Like LoadGameMenu: initializes, swaps camera and listener, and records the scene, with no
	/// repeat guard.
	/// </summary>
	private void LoadCharacterSelectMenu()
	{
		loadLevel=-1;
		characterSelectMenu.Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		characterSelectCamera.enabled=true;
		characterSelectCamera.GetComponent<AudioListener>().enabled = true;
		loadedScene=characterSelectSceneId;
		TouchHandler.CurrentCamera=characterSelectCamera;
		
		audioRepo.setParentObjectForSources(characterSelectCamera.transform);
	}
	
	private void LoadCustomizeMenu()
	{
		if(loadedScene == customizeMenuSceneId)
		{
			Debug.LogWarning(string.Format(TRIED_LOADING_SAME_MSG, loadedScene));
			return;
		}
		
		// The previous screen must be saved before loadedScene is overwritten, or the customize
		// menu would see itself as its origin.
		customizeMenu.arrivedFromScene=loadedScene;
		loadedScene=customizeMenuSceneId;
		loadLevel=-1;
		// isTuning is passed as is and is not changed anywhere in this class.
		customizeMenu.Initialize(isTuning);

		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		customizeMenuCamera.GetComponent<AudioListener>().enabled = true;
		TouchHandler.CurrentCamera=customizeMenuCamera;
		customizeMenuCamera.enabled=true;
		
		audioRepo.setParentObjectForSources(customizeMenuCamera.transform);
	}
	
	/// <summary>
	/// Guarded against repeats; refreshScene runs right after Initialize, before the camera switch.
	/// </summary>
	private void LoadSkillTreeMenu()
	{
		if(loadedScene == skillTreeSceneId)
		{
			Debug.LogWarning(string.Format(TRIED_LOADING_SAME_MSG, loadedScene));
			return;
		}
		
		loadedScene=skillTreeSceneId;
		loadLevel=-1;
		skillTreeMenu.Initialize();
		skillTreeMenu.refreshScene();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		TouchHandler.CurrentCamera=skillTreeCamera;
		skillTreeCamera.enabled=true;
		
		
		skillTreeCamera.GetComponent<AudioListener>().enabled = true;
		
		audioRepo.setParentObjectForSources(skillTreeCamera.transform);
		
	}
	
	/// <summary>
	/// No repeat guard; loadedScene is set only after the camera switch.
	/// </summary>
	private void LoadSkillScreenMenu()
	{
		loadLevel=-1;
		skillScreenMenu.Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		TouchHandler.CurrentCamera=skillScreenCamera;
		skillScreenCamera.enabled=true;
		
		
		skillScreenCamera.GetComponent<AudioListener>().enabled = true;
		loadedScene=skillScreenSceneId;
		
		audioRepo.setParentObjectForSources(skillScreenCamera.transform);
	}
	
	/// <summary>
	/// Same steps as the skill screen loader for the attributes screen.
	/// </summary>
	private void LoadAttributesMenu()
	{
		loadLevel=-1;
		attributesMenu.Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		TouchHandler.CurrentCamera=attributesScreenCamera;
		attributesScreenCamera.enabled=true;
		attributesScreenCamera.GetComponent<AudioListener>().enabled = true;
		
		loadedScene=attributesScreenSceneId;
		
		audioRepo.setParentObjectForSources(attributesScreenCamera.transform);
	}
	
	/// <summary>
	/// Character sheet loader; when the tutorial was the previous screen, the menu scenes it
	/// unloaded are requested again without a visible load screen.
	/// </summary>
	private void LoadCharacterScreenMenu()
	{
		loadLevel=-1;

		if(MenuPlayer.getMenuPlayerInstance().PreviousScreen==this.tutorialSceneId)
		{
			// Remove does nothing when the id is absent from the list.
			List<int> unloadables=new List<int>(menuScenes);
			unloadables.Remove(this.characterSheetSceneId);

			this.PreloadScenes(unloadables.ToArray(), 0, false);
		}
		else{
			// Reached from any screen but the tutorial; the attribute menu is turned off before
			// the sheet initializes.
			attributesMenu.Disable();
		}
		characterSheetMenu.Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		TouchHandler.CurrentCamera=characterSheetCamera;
		characterSheetCamera.enabled=true;
		characterSheetCamera.GetComponent<AudioListener>().enabled = true;
		
		loadedScene=characterSheetSceneId;
		
		// Race music is stopped, and menu music starts unless turnOffRaceMusic is set.
		audioRepo.stopAllAudioSources(audioRepo.race_music);
		if( !turnOffRaceMusic )
			SoundManager.PlayConnection("Menu_Music", false, 0);
		
		audioRepo.setParentObjectForSources(characterSheetCamera.transform);
		
	}
	
	/// <summary>
	/// The results scene is unloaded before skirmish setup is shown.
	/// </summary>
	private void LoadSkirmishSetupMenu()
	{
		loadLevel=-1;
		UnloadScenes(new int[] {resultScreenSceneId});
		skirmishSetupMenu.Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		TouchHandler.CurrentCamera=skirmishSetupCamera;
		skirmishSetupCamera.enabled=true;
		skirmishSetupCamera.GetComponent<AudioListener>().enabled = true;
		
		loadedScene=skirmishSetupSceneId;
		
		audioRepo.setParentObjectForSources(skirmishSetupCamera.transform);
	}
	
	/// <summary>
	/// Guarded against repeats; loadedScene is set before the menu initializes.
	/// </summary>
	private void LoadOptionsMenu()
	{
		if(loadedScene == optionsSceneId)
		{
			Debug.LogWarning(string.Format(TRIED_LOADING_SAME_MSG, loadedScene));
			return;
		}
		
		loadedScene = optionsSceneId;
		loadLevel=-1;
		
		optionsMenu.Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}

		
		TouchHandler.CurrentCamera=optionsCamera;
		
		optionsCamera.enabled=true;
		optionsCamera.GetComponent<AudioListener>().enabled = true;
		audioRepo.setParentObjectForSources(optionsCamera.transform);
	}
	
	/// <summary>
	/// loadLevel is cleared before the guard here, so a repeat request also ends the pending load.
	/// </summary>
	private void LoadResultsScreen()
	{
		loadLevel=-1;
		
		if(loadedScene == resultScreenSceneId)
		{
			Debug.LogWarning(string.Format(TRIED_LOADING_SAME_MSG, loadedScene));
			return;
		}
		
		loadedScene=resultScreenSceneId;
		
		resultScreenMenu.Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		TouchHandler.CurrentCamera=resultScreenCamera;
		
		resultScreenCamera.enabled=true;
		resultScreenCamera.GetComponent<AudioListener>().enabled = true;
		
		// All audio stops before menu music restarts, which ends any race sound still playing.
		audioRepo.StopAllAudioSources();
		SoundManager.PlayConnection("Menu_Music", false, 0);
		audioRepo.setParentObjectForSources(resultScreenCamera.transform);
	}
	
	/// <summary>
	/// Race loader: menu music stops and the menu scenes are unloaded before the level initializes.
	/// </summary>
	private void LoadProtoRace()
	{
		audioRepo.stopAllAudioSources(audioRepo.menu_music);
		
		loadLevel=-1;
		UnloadScenes(this.menuScenes);
		
		protoLevel.Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		// Touch input goes to the button camera while the game camera draws the level and owns the
		// AudioListener.
		TouchHandler.CurrentCamera=protoLevelButtonCamera;
		
		protoLevelGameCamera.enabled=true;
		protoLevelGameCamera.GetComponent<AudioListener>().enabled = true;
		
		protoLevelButtonCamera.enabled=true;
		loadedScene=protoLevelSceneId;
		
		// Race music plays unless turnOffRaceMusic is set, and then putOnLoop is called with
		// false.
		if(!turnOffRaceMusic)
		{
			audioRepo.playAudioSource(audioRepo.race_music, false, AudioType.MUSIC);
			audioRepo.putOnLoop(audioRepo.race_music, false, AudioType.DEFAULT);
		}
		
		audioRepo.setParentObjectForSources(protoLevelGameCamera.transform);
	}
	
	/// <summary>
	/// Tutorial loader: every menu scene except the character sheet is unloaded;
	/// LoadCharacterScreenMenu requests them again afterwards.
	/// </summary>
	private void LoadTutorial()
	{
		loadLevel=-1;
		loadedScene=tutorialSceneId;
		
		List<int> unloadables=new List<int>(this.menuScenes);
		unloadables.Remove(this.characterSheetSceneId);

		UnloadScenes(unloadables.ToArray());
		
		tutorial.Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		TouchHandler.CurrentCamera=tutorialButtonCamera;
		
		
		tutorialGameCamera.enabled=true;
		tutorialButtonCamera.enabled=true;
		tutorialGameCamera.GetComponent<AudioListener>().enabled = true;
		
		// Menu music stops here after the unload, whereas LoadProtoRace stops it before.
		audioRepo.stopAllAudioSources(audioRepo.menu_music);
		if(!turnOffRaceMusic)
		{
			audioRepo.playAudioSource(audioRepo.race_music, false, AudioType.MUSIC);
			audioRepo.putOnLoop(audioRepo.race_music, false, AudioType.DEFAULT);
		}
		
		audioRepo.setParentObjectForSources(tutorialGameCamera.transform);
	}

	/// <summary>
	/// Tournament loader: the current camera is turned off before the footer is anchored and the
	/// new camera takes over.
	/// </summary>
	private void LoadTournamentScreenMenu()
	{
		if(loadedScene == tournamentMenuSceneId)
		{
			Debug.LogWarning(string.Format(TRIED_LOADING_SAME_MSG, loadedScene));
			return;
		}
		
		loadedScene=tournamentMenuSceneId;
		loadLevel=-1;
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		if(!turnOffMenuMusic)
			audioRepo.putOnLoop(audioRepo.menu_music, false, AudioType.DEFAULT);
		
		SetFooter(tournamentMenuCamera);
		
		TouchHandler.CurrentCamera=tournamentMenuCamera;
		
		tournamentMenuCamera.enabled=true;
		tournamentMenuCamera.GetComponent<AudioListener>().enabled = true;
		
		// Full initialization runs only on the first visit; later visits just reactivate the menu
		// and keep its state.
		if( !tournamentMenu.isInitialized )	{
			tournamentMenu.Initialize();
			tournamentMenu.isInitialized = true;
		}
		else	{
			tournamentMenu.Activate();
		}
		
		audioRepo.setParentObjectForSources(tournamentMenuCamera.transform);
	}
	
	/// <summary>
	/// Races menu loader: anchors the footer, initializes the menu, starts menu music unless turned
	/// off, then logs an analytics event for the selected tournament.
	/// </summary>
	private void LoadRacesMenu()
	{
		if(loadedScene == raceMenuSceneId)
		{
			Debug.LogWarning(string.Format(TRIED_LOADING_SAME_MSG, loadedScene));
			return;
		}
		
		loadedScene=raceMenuSceneId;
		loadLevel=-1;
		
		SetFooter(raceMenuCamera);
		
		raceMenu.Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		if(!turnOffMenuMusic)
			SoundManager.PlayConnection("Menu_Music", false, 0);
		
		TouchHandler.CurrentCamera=raceMenuCamera;
		
		raceMenuCamera.enabled=true;
		raceMenuCamera.GetComponent<AudioListener>().enabled = true;
		
		audioRepo.setParentObjectForSources(raceMenuCamera.transform);
		
		// Only tournaments 1 to 4 have an event; any other value logs nothing.
		switch(TournamentControl.getInstance().SelectedTournament)
		{
		case 1:FlurryManager.LogEvent("tour_fairy_forest");
			break;
		case 2:FlurryManager.LogEvent("tour_rimy_pines");
			break;
		case 3:FlurryManager.LogEvent("tour_halloween");
			break;
		case 4:FlurryManager.LogEvent("tour_desert_run");
			break;
		}
		
	}
	
	/// <summary>
	/// Guarded against repeats; initializes credits and switches to their camera.
	/// </summary>
	private void LoadCreditsMenu()
	{
		if(loadedScene == creditsScreenSceneId)
		{
			Debug.LogWarning(string.Format(TRIED_LOADING_SAME_MSG, loadedScene));
			return;
		}
		
		loadedScene=creditsScreenSceneId;
		loadLevel=-1;
		
		creditsScreenMenu.Initialize();
		
		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}

		TouchHandler.CurrentCamera=creditsScreenCamera;

		creditsScreenCamera.enabled=true;
		creditsScreenCamera.GetComponent<AudioListener>().enabled = true;
		
		audioRepo.setParentObjectForSources(creditsScreenCamera.transform);
	}
	
	/// <summary>
	/// loadLevel is cleared before the guard; the footer's skill part is turned off here.
	/// </summary>
	private void LoadSkillSelectionMenu()
	{
		loadLevel=-1;
		
		if(loadedScene == skillSelectionMenuSceneId)
		{
			Debug.LogWarning(string.Format(TRIED_LOADING_SAME_MSG, loadedScene));
			return;
		}

		loadedScene=skillSelectionMenuSceneId;
		
		SetFooter(skillSelectionMenuCamera, true);
		
		skillSelectionMenu.Initialize();

		if(TouchHandler.CurrentCamera!=null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>()!=null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		TouchHandler.CurrentCamera=skillSelectionMenuCamera;
		
		skillSelectionMenuCamera.enabled=true;
		skillSelectionMenuCamera.GetComponent<AudioListener>().enabled = true;
		
		audioRepo.setParentObjectForSources(skillSelectionMenuCamera.transform);
	}
	
	
	
	/// <summary>
	/// A repeat request returns with no warning, unlike the other guarded loaders.
	/// </summary>
	private void LoadStoreMenu()
	{
		loadLevel=-1;
		
		if(loadedScene == storeMenuSceneId)
		{
			return;
		}
		
		loadedScene = storeMenuSceneId;
		
		SetFooter(storeMenuCamera);
		
		storeMenu.Initialize();
		
		if(TouchHandler.CurrentCamera != null)
		{
			TouchHandler.CurrentCamera.enabled = false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>() != null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		TouchHandler.CurrentCamera = storeMenuCamera;
		
		storeMenuCamera.enabled = true;
		storeMenuCamera.GetComponent<AudioListener>().enabled = true;
		
		audioRepo.setParentObjectForSources(storeMenuCamera.transform);
	}
	
	/// <summary>
	/// Guarded like the skill selection loader; anchors the footer before the coin store
	/// initializes.
	/// </summary>
	private void LoadCoinStoreMenu()
	{
		loadLevel=-1;
		
		if(loadedScene == coinStoreMenuSceneId)
		{
			Debug.LogWarning(string.Format(TRIED_LOADING_SAME_MSG, loadedScene));
			return;
		}
		
		loadedScene = coinStoreMenuSceneId;
		
		SetFooter(coinStoreMenuCamera);
		
		coinStoreMenu.Initialize();
		
		if(TouchHandler.CurrentCamera != null)
		{
			TouchHandler.CurrentCamera.enabled=false;
			if(TouchHandler.CurrentCamera.GetComponent<AudioListener>() != null)
				TouchHandler.CurrentCamera.GetComponent<AudioListener>().enabled = false;
		}
		
		TouchHandler.CurrentCamera = coinStoreMenuCamera;
		
		coinStoreMenuCamera.enabled = true;
		coinStoreMenuCamera.GetComponent<AudioListener>().enabled = true;
		
		audioRepo.setParentObjectForSources(coinStoreMenuCamera.transform);
	}
	#endregion
	
	#region Utility methods

	#region Global Disposables utility

	/// <summary>
	/// Returns every pooled race object to GameObjectRepository under its stored key, then empties
	/// the dictionary; clearing after the loop keeps the collection from changing during the
	/// foreach.
	/// </summary>
	private void unloadDisposables()
	{
		Dictionary<GameObject, string> glo = RaceController.getGlobalReference().DisposableGameObjects;
		foreach(KeyValuePair<GameObject, string> obj in glo)
		{
			GameObjectRepository.getInstance().returnObject(obj.Value, obj.Key);
		}
		
		RaceController.getGlobalReference().DisposableGameObjects.Clear();
	}

	#endregion
	
	#region LoadScreen utility

	/// <summary>
	/// Destroys the scene's root after the given delay and drops its load handle even when no root
	/// was registered, so a later PreloadScenes starts a fresh load.
	/// </summary>
	private void UnloadScene(int sceneId, float time=0 )
	{
		lock(lockRoot){
			if(scenes.ContainsKey(sceneId)){
				Destroy(scenes[sceneId], time);
				scenes.Remove(sceneId);
			}
			
			AsyncLoadObjects.Remove(sceneId);
		}
	}
	
	#endregion
	
	/// <summary>
	/// Runs the whole startup sequence in Initialize.
	/// </summary>
	private void OnSplashScreenFinished()
	{
		Initialize();
	}
	
	#endregion
}
