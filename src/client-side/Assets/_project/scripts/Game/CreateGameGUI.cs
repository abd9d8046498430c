/*
 * Builds and controls the visuals of a skirmish race. The constructor creates the snail views from
 * the game map and separates the owner's snail view from the enemy views by player Id. It then
 * instantiates the themed start, field and end prefabs plus the game console, gives them their
 * positions and preloads skill prefabs. The four GUIInterface controllers then receive every
 * start, pause, continue and exit call, along with the snail animations, so callers run the whole
 * scene through this class.
 */
namespace AssemblyCSharp
{
  using UnityEngine;
	using global::System.Collections.Generic;
  using AssemblyCSharp.Game;
  using AssemblyCSharp.Game.Skill;
  using AssemblyCSharp.Reference;
  using AssemblyCSharp.DBObj;

	public class CreateGameGUI
  {

		private GameObject player;
		/// <summary>
		/// Views of every snail not owned by the RaceSettings owner, passed to the field controller
		/// together with player.
		/// </summary>
		private List<UnityEngine.GameObject> enemys = new List<UnityEngine.GameObject>();
		
	    //Skills, die Player haben koennen + Defaultskills
		private List<int> skillList;

		private int playerIDToCamera;

		private float followModifier;
		private float followDistance;

		private UnityEngine.GameObject field;
		private UnityEngine.GameObject start;
		private UnityEngine.GameObject end;
		private UnityEngine.GameObject gameController;

		private UnityEngine.GameObject playerObject;
    private GUIInterface startControll;
    private GUIInterface fieldControll;
    private GUIInterface endControll;
    private GUIInterface consoleControll;

		Camera cam;

		/// <summary>
		/// How many instances of each skill prefab are preloaded into the GameObjectRepository.
		/// </summary>
		private int numberOfCachedItems = 3;
		
		ViewMapSkirmish viewSkirmishMap = new ViewMapSkirmish();

		public GUIInterface StartControll
		{
			get{return startControll;}
		}
		
		public GUIInterface FieldControll
		{
			get{return fieldControll;}
		}
		
		public GUIInterface EndControll
		{
			get{return endControll;}
		}

		public GUIInterface ConsoleControll
		{
			get{return consoleControll;}
		}

		public ViewMapSkirmish MyViewSkirmishMap
		{
			get{return viewSkirmishMap;}
		}


		public CreateGameGUI( 
		        Map map,  float fieldLengthInWorldCoord, 
		       	List<int> skillList, 
				Vector3 startPosPlayer, float fieldDistance, 
				Vector3 endPos, int typeOfField, int typeOfConsole, 
				Vector3 startPrefabPos, Vector3 fieldPrefabPos, Vector3 endPrefabPos, 
				float followModifier, float followDistance,
				float timeToBlanketRise, float timeToRace,
		        Vector3 playerSize, List<Vector3> enemySizes)
        {
	        this.skillList = skillList;

        	this.followModifier = followModifier;
			this.followDistance = followDistance;
			
			// One view is created for each field in the map's field list.
			viewSkirmishMap.createMapView(map,map.GetFieldList().Count,fieldLengthInWorldCoord,startPosPlayer,fieldDistance,playerSize,enemySizes);
			
			foreach (ViewFieldSkirmish obj in viewSkirmishMap.MyFields)
			{
				// The owner's snail is matched by player Id; if no view matches, player stays null
				// when it is passed to the field controller.
				if(obj.MyField.MyPlayer.Id == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id)
				{
					player = obj.Player_view.MyPlayerObject;
				}
				else
				{
					enemys.Add(obj.Player_view.MyPlayerObject);
				}
			}
			
			// Order matters: loadGame assigns the controllers that setupGUIPositions then
			// configures, and player and enemys must already be filled.
			loadGame(typeOfField, typeOfConsole);
			setupGUIPositions(startPrefabPos,fieldPrefabPos,endPrefabPos,timeToBlanketRise,timeToRace,fieldDistance);
			buildGameObjectRepository();
        }

		public void startGame()
		{
			foreach (ViewFieldSkirmish obj in viewSkirmishMap.MyFields)
			{
				// Both the Unity animation component and the view's own flag are switched, so the
				// snail views animate again.
				obj.Player_view.animation.enabled = true;
				obj.Player_view.PlayAnimation = true;
			}

			startControll.startGame();
			fieldControll.startGame();
			endControll.startGame();
			consoleControll.startGame();
		}

		public void pauseGame()
		{
			foreach (ViewFieldSkirmish obj in viewSkirmishMap.MyFields)
			{
				obj.Player_view.animation.enabled = false;
				obj.Player_view.PlayAnimation = false;
			}

			startControll.pauseGame();
			fieldControll.pauseGame();
			endControll.pauseGame();
			consoleControll.pauseGame();
		}
		
		public void continueGame()
		{
			foreach (ViewFieldSkirmish obj in viewSkirmishMap.MyFields)
			{
				obj.Player_view.animation.enabled = true;
				obj.Player_view.PlayAnimation = true;
			}

			startControll.continueGame();
			fieldControll.continueGame();
			endControll.continueGame();
			consoleControll.continueGame();
        }

		/// <summary>
		/// Same as pauseGame, except that the console gets its tutorial-specific pause.
		/// </summary>
		public void pauseGameTutorial()
		{
			foreach (ViewFieldSkirmish obj in viewSkirmishMap.MyFields)
			{
				obj.Player_view.animation.enabled = false;
				obj.Player_view.PlayAnimation = false;
			}

			startControll.pauseGame();
			fieldControll.pauseGame();
			endControll.pauseGame();
			consoleControll.pauseGameTutorial();
		}

		/// <summary>
		/// Same as continueGame, except that the console gets its tutorial-specific continue.
		/// </summary>
		public void continueGameTutorial()
		{
			foreach (ViewFieldSkirmish obj in viewSkirmishMap.MyFields)
			{
				obj.Player_view.animation.enabled = true;
				obj.Player_view.PlayAnimation = true;
			}

			startControll.continueGame();
			fieldControll.continueGame();
			endControll.continueGame();
			consoleControll.continueGameTutorial();
		}
		
		public void exit()
		{
			foreach (ViewFieldSkirmish obj in viewSkirmishMap.MyFields)
			{
				// Destroys each snail view and its field view before the controllers and the map
				// view are told to exit.
				GameObject.Destroy(obj.Player_view.gameObject);
				GameObject.Destroy(obj.gameObject);
			}
			
			startControll.exit();
			fieldControll.exit();
			endControll.exit();
			consoleControll.exit();
			viewSkirmishMap.exit();
			
		}

		private void loadGame(int gameID, int gameConsoleID)
		{
			// Values 0 to 3 pick the forest, ice land, halloween or desert prefab set; any other
			// value instantiates none of them.
			switch(gameID)
			{
			case 0:
				field = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/Forest/Forest"));
				start = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/Forest/ForestStart"));
				end = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/Forest/ForestEnd"));

				break;
			case 1:
				field = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/IceLand/IceLand"));
				start = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/IceLand/IceLandStart"));
				end = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/IceLand/IceLandEnd"));

				break;
			case 2:
				field = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/Halloween/Halloween"));
				start = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/Halloween/HalloweenStart"));
				end = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/Halloween/HalloweenEnd"));
				
				break;
			case 3:
				field = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/Desert/Desert"));
				start = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/Desert/DesertStart"));
				end = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/Desert/DesertEnd"));
				
				break;
			}

			// The console prefab comes from one fixed path for every field type. Its
			// EndscreenController supplies the camera and is registered with MenuHandler as the
			// current end screen controller.
			gameController = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameField/Forest/GameConsoleForest"));

            cam = gameController.GetComponent<EndscreenController>().myCamera;

			fieldControll = field.GetComponent<GUIInterface>();
			startControll = start.GetComponent<GUIInterface>();
			endControll = end.GetComponent<GUIInterface>();
			consoleControll = gameController.GetComponent<GUIInterface>();
			
			MenuHandler.GetInstance().currentEndScreenController = gameController.GetComponent<EndscreenController>();
			
			// The camera is handed to the console's touch handling only when the controller has
			// one.
			if(cam != null)
			{
				consoleControll.MyCameraToTuchhandler = cam;
			}
		}

		private void buildGameObjectRepository()
		{
			foreach(int skId in skillList)
			{
				try
				{
					// A skill can map to several prefab paths, and each path is preloaded
					// numberOfCachedItems times (3 by default), so a skill with 2 paths caches 6
					// objects.
					string[] skillResourceIds = SkillPrefabLoader.getAllPossiblePrefabURIs(skId);
		
					//pro skill x vorladungen
					foreach(string skillResourceId in skillResourceIds)
					{
						GameObjectRepository.getInstance().initObjects(skillResourceId,numberOfCachedItems);
					}
				}
				catch(global::System.Exception ex)
				{
					// A failure for one skill is logged with its id and stack trace and does not
					// stop the remaining skills from preloading.
					UnityEngine.Debug.Log(string.Format("{0}\n{1}\n{2}",skId, ex.Message, ex.StackTrace));
				}
			}
			//Defaultobjekt vorladen
			string defaultskillResourceId = SkillPrefabLoader.getDefaultPrefabURI(
			                                                   (int)AssemblyCSharp.Reference.Skill.SKILL_IDS.DEFAULT,
			                                                   SkillState.ONSNAIL
			                                                 );
			// The default on-snail prefab is preloaded after the loop whatever the skill list
			// holds; it sits outside the try, so a failure here is not caught.
			GameObjectRepository.getInstance().initObjects(defaultskillResourceId,numberOfCachedItems);
		}



		/// <summary>
		/// Gives each controller its prefab position. The start controller also gets the countdown
		/// length, and the field controller gets the follow settings, the blanket rise time, the
		/// field distance and the snail objects.
		/// </summary>
		private void setupGUIPositions(Vector3 start, Vector3 field,Vector3 end,float timeToBlanketRise,float timeToRace,float fieldDistance)
		{			
			startControll.setStartGameData(start,timeToRace);

			fieldControll.setFieldGameData(field, followModifier, followDistance, timeToBlanketRise,fieldDistance,player,enemys);

			endControll.setEndGameData(end);
		}
    }


}
