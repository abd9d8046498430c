using System;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The host's prefab table for the tournament race on screen: the four map prefabs (field with its camera, start
	/// sign, finish), the race console with the HUD and end screen, the skill prefabs the views take from the pool, the
	/// boss cut scenes and the active skill icon; and the parts of the snail model that the skill views reach.
	/// </summary>
	public static partial class Host
	{
		/// <summary>How long a boss cut scene's clip lasts.</summary>
		public const float CutSceneSeconds = 4f;

		static readonly string[] Maps = { "Forest", "IceLand", "Halloween", "Desert" };

		/// <summary>Skill prefab names (SkillLevel_*.NAME) with the children their views look up.</summary>
		static readonly string[][] SkillPrefabs =
		{
			new[] { "onField/Bubble Gum" },
			new[] { "onField/Bomb", "bomb_spark_01", "bomb_explosion_01", "bomb_explosion_01_smoke" },
			new[] { "onField/Turn Back" },
			new[] { "onField/Hobble" },
			new[] { "onSnail/Hobble" },
			new[] { "onField/Infection", "infection_smoke_02" },
			new[] { "onField/Stun", "stun_birds_01" },
			new[] { "onField/Poison" },
			new[] { "onField/Stop", "skill_stobtable_01", "glow" },
			new[] { "onField/Fire", "skill_fire_onfield_01", "skill_fire_onsnail_01", "glow" },
			new[] { "onField/GeneralTrap", "Smoke", "csilivili" },
			new[] { "onSnail/GeneralTrap" },
			new[] { "onSnail/Lasso", "lasso_trail_01" },
			new[] { "onSnail/Rocket", "Rocket" },
		};

		static void RegisterRacePrefabs()
		{
			for (int i = 0; i < Maps.Length; i++)
			{
				string map = Maps[i];
				StandIn.Prefabs["Prefabs/GameField/" + map + "/" + map] = RaceField;
				StandIn.Prefabs["Prefabs/GameField/" + map + "/" + map + "Start"] = go => Script(go, "GUIInterface");
				StandIn.Prefabs["Prefabs/GameField/" + map + "/" + map + "End"] = RaceFinish;
			}
			StandIn.Prefabs["Prefabs/GameField/Forest/GameConsoleForest"] = RaceConsole;
			foreach (string[] skill in SkillPrefabs)
			{
				string[] children = skill;
				StandIn.Prefabs["Prefabs/Skills/" + skill[0]] = go => SkillPrefab(go, children);
			}
			// the evocation's glow on the snail is the prefab's own particle emitter (EvocationView sets its emit)
			StandIn.Prefabs["Prefabs/Skills/onSnail/Evocation"] = go => Visible(go).AddComponent<ParticleEmitter>();
			// the blizzard's cloud is its Blizzard child's own particle emitter, the snowflakes are that child's children
			StandIn.Prefabs["Prefabs/Skills/onField/Blizzard"] = go =>
			{
				GameObject cloud = Node(Visible(go), "Blizzard");
				SkillPrefab(cloud, new[] { "", "blizzard_snowflakes_02", "blizzard_snowflakes_03" });
				cloud.AddComponent<ParticleEmitter>();
			};
			// the spell reflect's shield: SpellReflectDefault with its animated shield and the glow's particle emitter
			StandIn.Prefabs["Prefabs/Skills/onSnail/SpellReflect"] = go =>
			{
				GameObject shield = Node(go, "SpellReflectDefault");
				SkillPrefab(Node(shield, "glow"), new[] { "", "skill_spellreflect_glow_01" });
				SkillPrefab(shield, new[] { "", "skill_spellreflect_01" });
			};
			for (int i = 1; i <= 11; i++)
			{
				StandIn.Prefabs["Prefabs/BossCutScenes/miniboss" + i] = go =>
				{
					// the cut scene's clip plays by itself and lasts CutSceneSeconds
					go.AddComponent<Animation>().Play();
					go.AddComponent<ClipLength>().seconds = CutSceneSeconds;
					Script(go, "BossCutScene", "myCamera", ScreenCamera(go, "CutSceneCamera"));
				};
			}
			StandIn.Prefabs["Prefabs/ActiveSkillIndicatorIcon"] = go =>
			{
				Visible(Node(go, "BackGround"));
				Visible(Node(go, "icon"));
			};
			Action<GameObject> snail = StandIn.Prefabs["Prefabs/MenuSnail"];
			StandIn.Prefabs["Prefabs/MenuSnail"] = go =>
			{
				snail(go);
				// what the race's skill views reach on the snail: its animations, the sprint blur, the poison whirlwind
				go.AddComponent<Animation>();
				Node(go, "sprint_blur_01").AddComponent<ParticleEmitter>();
				Node(go, "skill_poison_whirlwind_01").AddComponent<Animation>();
			};
		}

		/// <summary>A map's field: its GameController with the race camera ("Main Camera") and the blanket over it.</summary>
		static void RaceField(GameObject go)
		{
			Script(go, "GUIInterface");
			GameObject cameraObject = Node(go, "Main Camera");
			Camera camera = cameraObject.AddComponent<Camera>();
			cameraObject.AddComponent<AudioListener>();
			Component shake = Script(cameraObject, "ShakeCameraScript");
			Script(cameraObject, "CameraMoveForTest", "shakeScript", shake);
			Script(cameraObject, "InterpolateCameraScript");
			Script(cameraObject, "VortexEffect");
			GameObject flashbang = Node(cameraObject, "FlashbangAnimation");
			flashbang.AddComponent<Animation>();
			flashbang.AddComponent<MeshRenderer>().enabled = false;
			Script(go, "GameController", "mainCamera", camera, "BlanketOnCamera", Visible(Node(cameraObject, "BlanketOnCamera")),
				"shakeScript", shake, "poisonSkill", Node(cameraObject, "PoisonSkill").AddComponent<ParticleEmitter>());
		}

		/// <summary>A map's finish: the EndController with the win and lost markers of both snails.</summary>
		static void RaceFinish(GameObject go)
		{
			Script(go, "GUIInterface");
			foreach (string name in new[] { "p1_win", "p1_lost", "p2_win", "p2_lost" })
			{
				GameObject marker = Node(go, name);
				marker.AddComponent<Animation>();
				marker.AddComponent<ParticleSystem>();
				marker.SetActive(false);
			}
			Script(go, "EndController");
		}

		/// <summary>
		/// The race console: HUD camera and countdown, three skill buttons (SkillButton1-3), the defence button, the pause
		/// button and menu, the end screen's labels, stars, rewards and its Replay, Next, Menu and Skills buttons.
		/// </summary>
		static void RaceConsole(GameObject go)
		{
			Script(go, "GUIInterface");
			Camera camera = ScreenCamera(go, "ConsoleCamera");
			Component countDown = Script(Visible(Node(go, "CountDown")), "CountDown", "myCamera", camera);
			GameObject bar = Node(go, "SkillButtons");
			object[] skillButtons = new object[3];
			for (int i = 0; i < 3; i++)
				skillButtons[i] = Script(Visible(Touchable(Node(bar, "SkillButton" + (i + 1)))), "RaceSkillButton");
			Component buttons = Script(bar, "GameButtonsScript2", "skillButtons", skillButtons);
			GameObject defenseView = Visible(Node(go, "DefenseButtonView"));
			Node(defenseView, "shakebutton_glow_01").AddComponent<ParticleEmitter>();
			Script(defenseView, "DefenseButtonViewScript");
			GameObject shells = Node(go, "StarShells");
			object[] stars = new object[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject star = Visible(Node(shells, "Star" + (i + 1)));
				Node(star, "result_stars_01").AddComponent<ParticleSystem>();
				stars[i] = star;
			}
			GameObject rewardBackground = Visible(Node(go, "RewardBackground"));
			Node(rewardBackground, "result_stars_01").AddComponent<ParticleEmitter>();
			GameObject turtle = Visible(Node(go, "TutorialTurtle"));
			Script(Node(turtle, "tutorialText"), "TLabel");
			// the tutorial's pulsing buttons are the bomb's and the sprint's skill buttons (TutorailHandler waits for a fired bomb)
			GameObject pulzing = ((Component)skillButtons[0]).gameObject;
			Script(pulzing, "SkillButtonPulze");
			GameObject pulzing2 = ((Component)skillButtons[1]).gameObject;
			Script(pulzing2, "SkillButtonPulze");
			GameObject indicator = Node(go, "PulzingSkillIndicator");
			Script(indicator, "ActiveSkillIndicatorManager");
			// the pause button on the HUD and the pause menu it opens (PauseController; its children are shown on pause)
			Script(camera.gameObject, "VortexEffect");
			Component pauseButton = Button(go, "pauseButton");
			pauseButton.gameObject.layer = 8;
			GameObject pauseMenu = Node(go, "PauseMenu");
			Component pause = Script(pauseMenu, "PauseController", "pauseButton", pauseButton,
				"pauseButtonObject", pauseButton.gameObject, "menuButton", Button(pauseMenu, "menuButton"));
			foreach (string name in new[] { "continueButton", "restartButton", "levelSelectedButton", "skillsButton", "moreGamesButton" })
				Set(pause, name, Script(Visible(Touchable(Node(pauseMenu, name))), "TwoStateHideButton"));
			// the end screen's buttons lie hidden until the end screen reveals them; Next is off until it turns it on
			string[] endNames = { "Replay", "Next", "Menu", "Skills" };
			Component[] ends = new Component[endNames.Length];
			object[] reveal = new object[endNames.Length];
			for (int i = 0; i < ends.Length; i++)
			{
				ends[i] = Button(go, endNames[i]);
				ends[i].renderer.enabled = false;
				reveal[i] = ends[i].gameObject;
			}
			Set(ends[1], "buttonState", AssemblyCSharp.ButtonState.Disabled);
			Script(go, "EndscreenController", "myCamera", camera, "fadingOnButtons", reveal, "countDown", countDown, "buttons", buttons,
				"pauseButton", pauseButton.gameObject, "defenseButton", Script(Visible(Touchable(Node(go, "DefenseButton"))), "BaseThreeStateButton"), "defenseButtonView", defenseView,
				"replay", ends[0], "next", ends[1], "menu", ends[2], "skills", ends[3],
				"stars", stars, "starContainer", Script(shells, "ShellRewardContainer"), "rewardBackground", rewardBackground,
				"rewardSkin", Visible(Node(go, "RewardSkin")), "rewardCoin", Visible(Node(go, "RewardCoin")), "rewardSkill", Visible(Node(go, "RewardSkill")),
				"rewardSkillIcon", Visible(Node(go, "RewardSkillIcon")), "pulzingButton", pulzing, "pulzingButton2", pulzing2,
				"myWindow", Dialog(go, "EndDialog"), "newSkillDialogWindow", Dialog(go, "NewSkillDialog"),
				"endRaceScenewinner", Visible(Node(go, "YouWin")), "endRaceScenelooser", Visible(Node(go, "YouLose")),
				"endRaceScenewinnerShell", Visible(Node(go, "YouWinShell")), "pulzingSkillIndicator", indicator, "tutorailTurtle", turtle, "tutorailNext", Visible(Touchable(Node(go, "TutorialNext"))));
			Script(Node(go, "TutorialNext"), "RaceSkillButton", "isEnabled", true);
		}

		/// <summary>A blank audio clip (the art is not here).</summary>
		static AudioClip Clip(string name)
		{
			AudioClip clip = (AudioClip)Activator.CreateInstance(typeof(AudioClip), true);
			clip.name = name;
			return clip;
		}

		/// <summary>A skill's prefab: a visible object with the named children (each with a renderer, particles and an animation).</summary>
		static void SkillPrefab(GameObject go, string[] children)
		{
			Visible(go);
			for (int i = 1; i < children.Length; i++)
			{
				GameObject child = Visible(Node(go, children[i]));
				child.AddComponent<ParticleEmitter>();
				child.AddComponent<Animation>();
				child.AddComponent<LineRenderer>();
			}
		}
	}

	/// <summary>
	/// Unity's part of an animation clip that the stand-in does not have: its length. The Animation on the same object
	/// stops once the clip has played for seconds.
	/// </summary>
	public sealed class ClipLength : MonoBehaviour
	{
		public float seconds;

		private float played;

		void Update()
		{
			played += Time.deltaTime;
			if (played >= seconds && animation != null)
				animation.Stop();
		}
	}
}
