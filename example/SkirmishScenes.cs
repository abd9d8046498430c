using System;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The skirmish and tutorial races' part of the host: the skirmish setup's race settings (scene 17), the proto
	/// level (scene 18, the skirmish race), the tutorial (scene 19), and the Player1-4 / testAI prefabs the
	/// test-bench and skirmish races read.
	/// </summary>
	public static partial class Host
	{
		/// <summary>
		/// The menu scenes' objects are on the "Menu" layer, as in the game's scenes: MenuHandler.destroyNonMenuObjcts
		/// (end of a skirmish or tutorial race) keeps them and takes the rest away.
		/// </summary>
		static void PutMenuScenesOnMenuLayer()
		{
			foreach (int id in new System.Collections.Generic.List<int>(StandIn.Scenes.Keys))
			{
				if (id > 17)
					continue;
				Action build = StandIn.Scenes[id];
				StandIn.Scenes[id] = () =>
				{
					var before = new System.Collections.Generic.HashSet<UnityEngine.Object>(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)));
					build();
					foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
					{
						if (!before.Contains(go))
							go.layer = LayerMask.NameToLayer("Menu");
					}
				};
			}
		}

		/// <summary>The skirmish setup screen with the objects the race reads from it ("RaceSettings", the difficulty group), and its start button's art.</summary>
		static void SkirmishSetupScene()
		{
			MenuScreen("SkirmishSetupMenu", "SkirmishSetupMenu", "skirmishSetupCamera", "SkirmishBackButton");
			GameObject root = GameObject.Find("SkirmishSetupMenu");
			GameObject start = Touchable(Node(root, "startButton"));
			Script(root, "SkirmishSetupMenu", "startButton", Script(start, "ButtonBehaviour", "plain", Visible(Node(start, "plain")), "highlight", Visible(Node(start, "highlight"))));
			Script(Node(root, "RaceSettings"), "MenuSkirmishRaceSetup");
			GameObject group = Node(root, "DifficultyRadioButtonGroup");
			object[] buttons = new object[3];
			string[] names = { "DifficultyEasy", "DifficultyMedium", "DifficultyHard" };
			for (int i = 0; i < 3; i++)
			{
				GameObject button = Node(group, names[i]);
				button.AddComponent<BoxCollider>();
				button.AddComponent<MeshRenderer>();
				Node(button, "on").AddComponent<MeshRenderer>();
				Node(button, "off").AddComponent<MeshRenderer>();
				buttons[i] = Script(button, "ToggleButtonBehaviour", "on", Node(button, "on"), "off", Node(button, "off"));
			}
			Script(group, "RadioButtonGroupBehaviour", "buttons", buttons, "defaultOnButton", buttons[1]);
		}

		/// <summary>
		/// The skirmish race ("proto level"): ProtoLevel on the scene root, InitGame2 on "World" with the snail
		/// constants, the race camera, the bunny and "Banana" it finds, the pump button, the end-of-race script with its
		/// results button and XP labels.
		/// </summary>
		static void ProtoLevelScene()
		{
			GameObject root = new GameObject("ProtoLevel");
			GameObject world = Node(root, "World");
			Component initGame = Script(world, "InitGame2", "numberOfPlayers", 4, "fieldLength", 750, "fieldDistance", 50, "timeToRace", 5f,
				"defaultForce", 70f, "maxSpeed", 160f, "delayBetweenPushes", 2f, "CooldownOnRaceStart", 3f, "AIfromMenu", true);
			GameObject mainCamera = RaceCamera(root, "Main Camera", initGame);
			Camera buttons = Node(root, "ButtonsCamera").AddComponent<Camera>();
			Set(initGame, "buttonsCamera", buttons);
			Set(initGame, "mainCamera", mainCamera.GetComponent(GameType("CameraMoveForTest")));
			Set(initGame, "start", Script(Node(root, "Start"), "UVChangerForStart"));
			Script(Node(root, "Banana"), "BananaProperties", "timeBetweenBananas", new object[] { 5f, 10f },
				"timeToDieBanana", new object[] { 3f, 5f }, "speedBanana", new object[] { 1f, 2f }, "sizeBanana", 5f);
			Node(root, "animals_bunny_01").AddComponent<Animation>();
			Script(root, "ProtoLevel", "gameCamera", mainCamera.GetComponent<Camera>(), "buttonCamera", buttons, "initGame", initGame);

			GameObject pump = Node(root, "PumpButton");
			pump.AddComponent<BoxCollider>();
			Script(pump, "PumpButton", "initGame", initGame, "pumpMeter", PumpMeter(root), "moving", Node(pump, "PumpMoving"));

			GameObject results = Node(root, "ResultsNowButton");
			results.AddComponent<BoxCollider>();
			Script(Node(root, "XPMesure"), "TextBoxBehaviour");
			Script(Node(root, "LevelNumber"), "TextBoxBehaviour");
			Node(root, "levelUp").AddComponent<MeshRenderer>();
			Script(Node(root, "EndRace"), "EndRaceScript", "resultsButton", Script(results, "buttonHandler"), "initGame", initGame,
				"mainCamera", mainCamera, "endRaceCamera", mainCamera.GetComponent(GameType("InterpolateCameraScript")),
				"menuCamera", Node(root, "EndRaceMenuCamera").AddComponent<Camera>());
		}

		/// <summary>
		/// The tutorial race: "Main Camera", "Buttons_Camera" and "World" (InitGameTutorial, TutorialControl) at the
		/// root as Tutorial finds them; the skill buttons "skill1"-"skill3" and targets "aim1"-"aim3", the pump,
		/// defence, next and skip buttons, and the end-of-race script.
		/// </summary>
		static void TutorialScene()
		{
			GameObject world = new GameObject("World");
			Component initGame = Script(world, "InitGameTutorial", "pumpMitigationModifier", 0.5f);
			Component control = Script(world, "TutorialControl", "initGame", initGame);
			GameObject mainCamera = RaceCamera(world, "Main Camera", null);
			mainCamera.transform.parent = null;
			Set(mainCamera.GetComponent(GameType("CameraMoveForTest")), "playerID", 3);
			GameObject buttonsCamera = new GameObject("Buttons_Camera");
			buttonsCamera.AddComponent<Camera>();

			GameObject root = new GameObject("TutorialScene");
			Script(root, "Tutorial");
			object[] skills = new object[3];
			object[] aims = new object[3];
			object[] glows = new object[4];
			for (int i = 0; i < 3; i++)
			{
				GameObject skill = TutorialButton(root, "skill" + (i + 1));
				skill.AddComponent<MeshFilter>();
				Node(skill, "cd_plane");
				skills[i] = skill.GetComponent(GameType("buttonHandlerTutorial"));
				aims[i] = TutorialButton(root, "aim" + (i + 1)).GetComponent(GameType("buttonHandlerTutorial"));
			}
			for (int i = 0; i < 4; i++)
			{
				GameObject glow = Node(root, "pathGlow" + (i + 1));
				glow.AddComponent<MeshRenderer>();
				ParticleAnimator animator = glow.AddComponent<ParticleAnimator>();
				animator.colorAnimation = new Color[5];
				glows[i] = animator;
			}
			Component buttons = Script(Node(root, "GameButtons"), "GameButtonsScriptTutorial", "skillButtons", skills, "aimButtons", aims,
				"pathGlows", glows, "initGame", initGame, "control", control, "buttonCamera", buttonsCamera.GetComponent<Camera>());
			Set(control, "gameButtons", buttons);

			GameObject pump = Node(root, "PumpButton");
			pump.AddComponent<BoxCollider>();
			GameObject meter = Node(root, "pumpMeter");
			Node(meter, "Body");
			Script(pump, "PumpButtonTutorial", "initGame", initGame, "myControl", control, "pumpMeter", PumpMeter(root),
				"moving", Node(pump, "PumpMoving"));
			Script(Node(root, "DefenseButton"), "DefenseTutorial", "btn", TutorialButton(root, "DefenseButton").GetComponent(GameType("buttonHandlerTutorial")));
			Script(Node(root, "NextButton"), "NextButton", "myControl", control, "btn", TutorialButton(root, "NextButton").GetComponent(GameType("buttonHandlerTutorial")));
			Script(Node(root, "SkipButton"), "SkipTutorial", "btn", TutorialButton(root, "SkipButton").GetComponent(GameType("buttonHandlerTutorial")));
			GameObject results = Node(root, "TutorialResultsButton");
			results.AddComponent<BoxCollider>();
			Script(Node(root, "EndRace"), "EndRaceScriptTutorial", "resultsButton", Script(results, "buttonHandler"), "myControl", control,
				"mainCamera", mainCamera);
		}

		/// <summary>The Player1-4 prefabs (Player_Attr: player 1 human with skills 11, 10, 24, the others AI) and testAI.</summary>
		static void RegisterSkirmishPrefabs()
		{
			for (int i = 1; i <= 4; i++)
			{
				int id = i;
				StandIn.Prefabs["Prefabs/Player" + id] = go =>
				{
					Type control = GameType("PlayerControl");
					Script(go, "Player_Attr", "controlledBy", Enum.Parse(control, id == 1 ? "HUMAN" : "AI"),
						"skillList", new object[] { 11, 10, 24 }, "skillLevels", new object[] { 1, 1, 1 },
						"AI_properties", id == 1 ? null : TestAI(go));
				};
			}
			StandIn.Prefabs["Prefabs/testAI"] = go => TestAI(go);
		}

		/// <summary>An AI with the skills 11 (bomb) and 10 (gum), even preferences, arcade mode on.</summary>
		static Component TestAI(GameObject go)
		{
			return Script(go, "AIProperties", "setManualAISkills", true, "numberOfSkills", 2, "skillPoints", 2, "attributePoints", 3, "tierMax", 2f,
				"skillList", new object[] { 11, 10 }, "skillUsePreference", new object[] { 1, 1 },
				"targetSelectPreference", new object[] { 1, 1, 1 }, "skillDistribution", new object[] { 1, 1 },
				"attributeDistribution", new object[] { 1, 1, 1 }, "reakcionTimeMin", 300f, "reakcionTimeMax", 600f,
				"arcadeDistance", 30f, "arcadeDifficulity", 1f, "arcadeMinimumSpeedForce", 1.5f);
		}

		/// <summary>A race camera: Camera, CameraMoveForTest (following the menu player), ShakeCameraScript, InterpolateCameraScript.</summary>
		static GameObject RaceCamera(GameObject root, string name, Component initGame)
		{
			GameObject go = Node(root, name);
			go.AddComponent<Camera>();
			go.AddComponent<AudioListener>();
			Component shake = Script(go, "ShakeCameraScript");
			Script(go, "CameraMoveForTest", "shakeScript", shake, "myWorld", initGame);
			Script(go, "InterpolateCameraScript", "pointsToFollowForPosition", new object[] { Vector3.zero, Vector3.zero },
				"pointsToFollowForRotation", new object[] { Vector3.zero, Vector3.zero });
			GameObject flashbang = Node(go, "FlashbangAnimation");
			flashbang.AddComponent<Animation>();
			flashbang.AddComponent<MeshRenderer>().enabled = false;
			return go;
		}

		/// <summary>A progress bar with its Body, Right and Left parts.</summary>
		static Component PumpMeter(GameObject root)
		{
			GameObject bar = Node(root, "PumpMeterBar");
			foreach (string part in new[] { "Body", "Right", "Left" })
				Node(bar, part).AddComponent<MeshRenderer>();
			return Script(bar, "ProgressBarBehaviour");
		}

		/// <summary>A tutorial button (buttonHandlerTutorial with collider and renderer, on the RaceButtons layer), named for the host's "click".</summary>
		static GameObject TutorialButton(GameObject parent, string name)
		{
			GameObject go = Node(parent, name);
			if (go.GetComponent<BoxCollider>() == null)
			{
				go.layer = LayerMask.NameToLayer("RaceButtons");
				go.AddComponent<BoxCollider>();
				go.AddComponent<MeshRenderer>();
			}
			Script(go, "buttonHandlerTutorial");
			return go;
		}
	}
}
