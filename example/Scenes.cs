/*
 * Builds in code the menu scenes and the prefabs the game loads by name. RegisterScenes stores one
 * builder per build index in StandIn.Scenes, and RegisterPrefabs stores one per resource path in
 * StandIn.Prefabs. Each builder makes GameObjects with Node, adds game scripts by class name with
 * Script, and sets their inspector values as name, value pairs. Those values go through Set,
 * Member and Convert, which reach fields or properties by reflection and turn object[] into arrays
 * or lists. Host.Start registers both tables before loading scene 0, so a scene builder can
 * already call Resources.Load on any prefab path registered here.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The host's scene and prefab tables: what Unity's scenes and prefabs hold that the code looks up by name.
	/// Build indices follow MenuHandler.MenuSceneNames (0 root, 1 Main, 2 Options, 3 Tournaments, 4 Races, 5 LoadGame,
	/// 6 Credits, 7 SkillSelection, 8 Tuning, 9 CoinStore, 10 Results).
	/// Game scripts are named as a scene names them, with the inspector values set by field name.
	/// </summary>
	public static partial class Host
	{
		/// <summary>The scene ids MenuHandler's inspector holds.</summary>
		static readonly object[] SceneIds =
		{
			"mainSceneId", 1, "optionsSceneId", 2, "tournamentMenuSceneId", 3, "raceMenuSceneId", 4, "loadGameSceneId", 5,
			"creditsScreenSceneId", 6, "skillSelectionMenuSceneId", 7, "customizeMenuSceneId", 8, "coinStoreMenuSceneId", 9,
			"resultScreenSceneId", 10, "storeMenuSceneId", 11, "skillTreeSceneId", 12, "skillScreenSceneId", 13,
			"characterSelectSceneId", 14, "characterSheetSceneId", 15, "attributesScreenSceneId", 16, "skirmishSetupSceneId", 17,
			"protoLevelSceneId", 18, "tutorialSceneId", 19,
		};

		/// <summary>
		/// Index 0 is the scene Host.Start loads first, and it builds the objects that stay for the
		/// whole game. The other indices are the screens MenuHandler switches to by the ids in
		/// SceneIds.
		/// </summary>
		static void RegisterScenes()
		{
			StandIn.Scenes[0] = RootScene;
			StandIn.Scenes[1] = MainScene;
			StandIn.Scenes[2] = OptionsScene;
			StandIn.Scenes[3] = TournamentsScene;
			StandIn.Scenes[4] = RacesScene;
			StandIn.Scenes[5] = LoadGameScene;
			StandIn.Scenes[6] = CreditsScene;
			StandIn.Scenes[7] = SkillSelectionScene;
			StandIn.Scenes[8] = TuningScene;
			StandIn.Scenes[9] = CoinStoreScene;
			StandIn.Scenes[10] = ResultsScene;
		}

		/// <summary>
		/// The snail entry must be stored before RegisterRacePrefabs runs, because that method
		/// reads the "Prefabs/MenuSnail" builder and replaces it with a wrapper that calls it
		/// first. If the order were swapped, the wrapper would find no entry.
		/// </summary>
		static void RegisterPrefabs()
		{
			StandIn.Prefabs["Prefabs/MenuSnail"] = Snail;
			// Node returns the child it already made, so the collider and the buttonHandler in
			// each loop pass land on the same ok_button or cancel_button object.
			StandIn.Prefabs["Prefabs/confirmWindow"] = go =>
			{
				foreach (string button in new[] { "ok_button", "cancel_button" })
				{
					Node(go, button).AddComponent<BoxCollider>();
					Script(Node(go, button), "buttonHandler");
				}
				Script(Node(go, "textbox"), "TextBoxBehaviour");
			};
			RegisterRacePrefabs();
			StandIn.Prefabs["Prefabs/Footer"] = Footer;
			StandIn.Prefabs["Prefabs/TournamentCard"] = go =>
			{
				Visible(Touchable(go));
				Script(go, "ThreeStateUVButton");
				GameObject lockContainer = Visible(Node(go, "lockContainer"));
				Script(lockContainer, "UVSetter");
				// Visible has just added the MeshRenderer, so the lockContainer field gets a
				// renderer rather than the GameObject.
				Script(go, "TournamentCard", "lockContainer", lockContainer.GetComponent<MeshRenderer>(),
					"snailIcon", Visible(Node(go, "snailIcon")), "lockChain", Visible(Node(go, "lockChain")));
			};
			StandIn.Prefabs["Prefabs/PageTracker"] = go =>
			{
				Visible(go);
				Script(go, "ThreeStateUVButton");
			};
			StandIn.Prefabs["Prefabs/RaceCard"] = go =>
			{
				Script(Touchable(go), "ThreeStateUVButton");
				// Each star is a full button (collider, mesh and ThreeStateUVButton), and RaceCard
				// holds the three as snail1 to snail3.
				Script(go, "RaceCard", "snail1", Button(go, "Star1"), "snail2", Button(go, "Star2"), "snail3", Button(go, "Star3"));
			};
			StandIn.Prefabs["Prefabs/SkillShelf"] = go =>
			{
				Script(go, "ShelfSkillSlots", "slot1", SkillSlot(go, "Slot1"), "slot2", SkillSlot(go, "Slot2"));
			};
		}

		// ------------------------------------------------------------------ scene 0

		static void RootScene()
		{
			// The handler is made first because the load screen and the splash screen both take
			// references to it. SceneIds is passed as the params array itself, so every name, id
			// pair in it sets one scene id field of MenuHandler.
			GameObject handler = new GameObject("MenuHandler");
			Component menuHandler = Script(handler, "MenuHandler", SceneIds);

			GameObject loadScreen = new GameObject("LoadScreen");
			Component loadScreen1 = Script(loadScreen, "LoadScreen1", "myCamera", ScreenCamera(loadScreen, "LoadScreenCamera"), "menuHandler", menuHandler,
				"hider", Node(loadScreen, "Hider"), "minx", 0f, "maxx", 1f, "movementSpeed", 1f, "waitUntilProgressbarFinishes", true);

			GameObject disposables = new GameObject("LoadScreenDisposables");
			GameObject footer = new GameObject("Footer");
			Footer(footer);
			// Set already ignores a null target, but its arguments are evaluated before the call.
			// This guard also skips the footer prefab's Resources.Load and GetComponent when there
			// is no handler to take them.
			if (menuHandler != null)
			{
				Set(menuHandler, "loadScreens", new object[] { loadScreen1 });
				// LeftEmpty leaves MenuHandler's other cameras for the screens to register. It
				// exempts loadScreenCamera, so that field is set here to the camera ScreenCamera
				// put under LoadScreen.
				Set(menuHandler, "loadScreenCamera", loadScreen.GetComponentInChildren<Camera>());
				Set(menuHandler, "loadScreenDisposableElementsRoot", disposables);
				// The handler takes two Footer components: the scene copy built just above, and
				// the one on the prefab instance from "Prefabs/Footer", which runs the same Footer
				// builder.
				Set(menuHandler, "footerProto", footer.GetComponent(GameType("Footer")));
				Set(menuHandler, "footerPrefab", ((GameObject)Resources.Load("Prefabs/Footer")).GetComponent(GameType("Footer")));
			}

			// When the splash finishes, "OnSplashScreenFinished" is addressed to the MenuHandler
			// object, so it reaches the handler's scripts.
			Script(new GameObject("SplashScreen"), "SplashScreen", "enable", true, "finishedEventTarget", handler,
				"finishedEventName", "OnSplashScreenFinished", "fadeSpeed", 2f, "waitTime", 0.5f);
			// the race countdown's voice: one clip for 3, 2, 1 and go; one clip for each sound the race picks at random
			Script(new GameObject("AudioClipRepository"), "AudioClipRepository", "countDown",
				new object[] { Clip("countDown3"), Clip("countDown2"), Clip("countDown1"), Clip("countDownGo") },
				"skill_sprint", new object[] { Clip("sprint") }, "race_laughter", new object[] { Clip("laughter") },
				"skill_intimidation_buff", new object[] { Clip("intimidationBuff") }, "skill_intimidation_debuff", new object[] { Clip("intimidationDebuff") });
			Script(new GameObject("TouchHandler"), "TouchHandler");
			Script(new GameObject("MenuPlayer"), "MenuPlayer", "flurryApiKey", "flurry-key");
			Script(new GameObject("TournamentControl"), "TournamentControl");
			GameObject spriteManagers = new GameObject("SpriteManagerDB");
			Script(spriteManagers, "SpriteManagerDB");
		}

		static void Footer(GameObject footer)
		{
			// The footer and only two of its three buttons get a GUIAnchor; the coins button gets
			// none.
			Script(footer, "GUIAnchor");
			Component skill = Button(footer, "FooterSkillButton");
			Component tuning = Button(footer, "FooterTuningButton");
			Script(skill.gameObject, "GUIAnchor");
			Script(tuning.gameObject, "GUIAnchor");
			Script(footer, "Footer", "skillButton", skill, "coinsButton", Button(footer, "FooterCoinsButton"), "tuningButton", tuning,
				"newSkillIcon", Visible(Node(footer, "newSkillIcon")));
		}

		// ------------------------------------------------------------------ menu screens

		static void MainScene()
		{
			GameObject root = new GameObject("MainMenu");
			Component quit = Button(root, "QuitButton");
			// A dotted path sets a field inside the button's buttonMessages member. The quit
			// button then reports its click as "OnQuitButton_Clicked" to the MainMenu object,
			// which carries the MainMenu script.
			Set(quit, "buttonMessages.messageTarget", root);
			Set(quit, "buttonMessages.clicked", "OnQuitButton_Clicked");
			Script(root, "MainMenu", "mainMenuCamera", ScreenCamera(root, "MainMenuCamera"),
				"optionsButton", Button(root, "OptionsButton"), "startGameButton", Button(root, "StartGameButton"),
				"tuningButton", Button(root, "TuningButton"), "moreGamesButton", Button(root, "MoreGamesButton"),
				"storeButton", Button(root, "StoreButton"), "showedSnail", Snail(root, "MainMenuSnail"));
		}

		static void OptionsScene()
		{
			GameObject root = new GameObject("OptionsMenu");
			Camera camera = ScreenCamera(root, "OptionsCamera");
			GameObject sliderBar = Node(root, "SliderBar");
			Component resizable = Script(sliderBar, "ResizableObject");
			GameObject knob = Node(root, "VolumeKnob");
			knob.AddComponent<BoxCollider>();
			// The knob's collider is added directly rather than by Touchable, and VolumeControl
			// gets the knob, the camera, and an x range of -5 to 5.
			Component volume = Script(knob, "VolumeControl", "Objektum", knob, "cam", camera, "MinimumX", -5f, "MaximumX", 5f,
				"resizable", resizable);
			Script(root, "OptionsMenu", "optionsCamera", camera, "volumeControl", volume, "creditsButton", Button(root, "CreditsButton"));
			BackButton(root, "OptionsBackButton");
			GameObject reset = Node(root, "ResetGame");
			Script(reset, "ResetGame", "resetButton", Script(Visible(Touchable(Node(reset, "ResetButton"))), "TwoStateHideButton"), "optionsMenu", root);
		}

		static void TournamentsScene()
		{
			GameObject root = new GameObject("TournamentMenu");
			Camera camera = ScreenCamera(root, "TournamentCamera");
			GameObject cards = Node(root, "TournamentCards");
			// "highlighter.centerCalculatorCamera" reads the slider's highlighter and sets the
			// camera on that object. The highlighter must already hold an object when the
			// component is added, or Member fails on null.
			Component slider = Script(Touchable(Node(root, "TournamentSlider")), "HighlightingSlider", "highlighter.centerCalculatorCamera", camera);
			Set(slider, "movableTransform", cards.transform);
			// The card prefab is handed over as the loaded GameObject, while RacesScene hands over
			// the RaceCard component of its prefab.
			Component container = Script(cards, "TournamentCardContainer", "tournamentCardPrefab", Resources.Load("Prefabs/TournamentCard"),
				"slider", slider, "trackerBar", PageTracker(root, "TournamentPages"));
			// Fill gives tournamentCards four fresh entries, each passed through FillData, so
			// their strings, arrays and lists start empty instead of null.
			Fill(container, "tournamentCards", 4);
			Component popup = Script(Visible(Node(root, "LockedPopup")), "LockedPopup", "tweenScale", Vector3.one, "scaleAnimationTime", 0.5f);
			if (popup != null)
			{
				Set(popup, "leftButton", Button(popup.gameObject, "LockedPopupOK"));
				Set(popup, "rightButton", Button(popup.gameObject, "LockedPopupTuning"));
			}
			Script(root, "TournamentMenu", "tournamentMenuCamera", camera, "cardContainer", container, "lockedPopup", popup,
				"backButton", BackButton(root, "TournamentsBackButton"));
		}

		static void RacesScene()
		{
			GameObject root = new GameObject("RaceMenu");
			Camera camera = ScreenCamera(root, "RaceMenuCamera");
			GameObject cards = Node(root, "RaceCards");
			Component slider = Script(Touchable(Node(root, "RaceSlider")), "DraggableSlider");
			Set(slider, "movableTransform", cards.transform);
			Component table = Script(cards, "TableLayout");
			// The prefab is loaded and its RaceCard component looked up before the container is
			// made, so raceCardPrefab gets a component of the prefab rather than the object.
			Component raceCard = ((GameObject)Resources.Load("Prefabs/RaceCard")).GetComponent(GameType("RaceCard"));
			Component container = Script(cards, "RaceCardContainer", "raceCardPrefab", raceCard, "slider", slider, "table", table,
				"raceCardSpawnPosition", Node(root, "RaceCardSpawn").transform);
			Fill(container, "cardUVsOfTournament", 4);
			Script(root, "RaceMenu", "raceMenuCamera", camera, "cardContainer", container);
			BackButton(root, "RacesBackButton");
		}

		static void LoadGameScene()
		{
			GameObject root = new GameObject("LoadGameScreen");
			GameObject continueButton = Visible(Touchable(Node(root, "ContinueButton")));
			// The continue button's click comes from a RaceSkillButton script, and LoadGame also
			// takes the button's MeshRenderer, which Visible added.
			Component click = Script(continueButton, "RaceSkillButton");
			Script(root, "LoadGame", "loadGameCamera", ScreenCamera(root, "LoadGameCamera"), "hider", Node(root, "Hider"),
				"progressBarFinishTime", 1f, "myClick", click, "background", Visible(Node(root, "LoadBackground")),
				"snailOnScene", Node(root, "LoadingSnail"), "continueButton", continueButton.GetComponent<MeshRenderer>());
		}

		static void SkillSelectionScene()
		{
			GameObject root = new GameObject("SkillSelectionMenu");
			Camera camera = ScreenCamera(root, "SkillSelectionCamera");
			GameObject selected = Node(root, "SelectedSkills");
			Component container = Script(selected, "GUISelectedSkillContainer");
			Set(container, "skillSlots", new object[] { SkillSlot(selected, "SelectedSlot1"), SkillSlot(selected, "SelectedSlot2"), SkillSlot(selected, "SelectedSlot3") });
			GameObject pool = Node(root, "SkillPool");
			GameObject shelves = Node(pool, "SkillShelves");
			Script(shelves, "TableLayout");
			Component slider = Script(Touchable(Node(pool, "SkillSlider")), "DraggableSlider");
			Set(slider, "movableTransform", shelves.transform);
			Component skillPool = Script(pool, "GUISkillPool", "skillContainer", shelves, "skillSlider", slider,
				"protoShelf", Resources.Load("Prefabs/SkillShelf"), "selectedContainer", container, "centerCalculatorCamera", camera);
			GameObject description = Node(root, "SkillDescription");
			Component upgrade = Button(description, "UpgradeSkillButton");
			Component desc = Script(description, "SkillDescription", "updateButton", upgrade, "skillName", Script(Node(description, "SkillName"), "TLabel"),
				"skillDesc", Script(Node(description, "SkillText"), "TLabel", "wrapMode", WrapMode.LENGTH, "wrapSize", 30), "skillPrice", Script(Node(description, "SkillPrice"), "TLabel"));
			Script(root, "SkillSelectionMenu", "skillSelectionMenuCamera", camera, "selectedContainer", container, "skillPool", skillPool,
				"backButton", Button(root, "SkillsBackButton"), "confirmButton", Button(root, "SkillsConfirmButton"),
				"UpgradeButton", upgrade, "currentSkillDesc", desc, "dialog", Dialog(root, "SkillsDialog"));
		}

		static void TuningScene()
		{
			GameObject root = new GameObject("CharacterCreateMenu");
			GameObject tabs = Node(root, "PartTabs");
			Component partList = Script(tabs, "RadioButtonGroupContainer");
			string[] tabNames = { "BODY", "SHELL", "ADORNMENT", "EXTENSION", "DONE" };
			object[] tabButtons = new object[tabNames.Length];
			for (int i = 0; i < tabNames.Length; i++)
			{
				// Member takes a field called "name" if the button's classes declare one;
				// otherwise it takes the writable name property that every Unity object has.
				tabButtons[i] = Script(Visible(Touchable(Node(tabs, tabNames[i]))), "RadioButtonGroupButton", "name", tabNames[i]);
			}
			Set(partList, "myRadioButtons", tabButtons);
			GameObject icons = Node(root, "PartIcons");
			Script(icons, "RadioButtonGroupContainer");
			GameObject protoIcon = Node(root, "PartIconProto");
			Component proto = Script(Visible(Touchable(protoIcon)), "RadioButtonGroupButton");
			// The prototype is hidden only after its scripts are added and set. Copies made from
			// it carry the same setup.
			protoIcon.SetActive(false);
			Component selector = Script(icons, "BuildPartSelectorBar", "protoButton", proto);
			// BuyNowSign is looked up twice by Node and both calls return the same child, so the
			// buy button hangs under the sign that buyNowSign refers to.
			Script(root, "CharacterCreateMenu", "customizeCamera", ScreenCamera(root, "TuningCamera"), "backButton", Button(root, "TuningBackButton"),
				"snailPreview", Snail(root, "TuningSnail"), "partList", partList, "partSelectorBuilder", selector,
				"coinStore", Button(root, "TuningCoinStoreButton"), "buyNowSign", Visible(Node(root, "BuyNowSign")),
				"buyNowButton", Button(Node(root, "BuyNowSign"), "BuyNowButton"),
				"tutorialDialog", Dialog(root, "TuningDialog"));
		}

		static void CoinStoreScene()
		{
			GameObject root = new GameObject("CoinStoreMenu");
			Script(root, "CoinStoreMenu", "coinStoreCamera", ScreenCamera(root, "CoinStoreCamera"));
			GameObject bars = Node(root, "ProductBars");
			Script(bars, "TableLayout");
			// The bars' prototype lies beside the table in a hidden holder (its copies are shown); its buy button sends
			// "BuyButtonClicked" to the container.
			GameObject prototypes = Node(root, "Prototypes");
			// The holder is turned off before the prototype is made under it, so the prototype bar
			// and its buy button are never active in the scene.
			prototypes.SetActive(false);
			GameObject proto = Node(prototypes, "ProductBarProto");
			Component buy = Button(proto, "BuyButton");
			Set(buy, "buttonMessages.messageTarget", bars);
			Set(buy, "buttonMessages.clicked", "BuyButtonClicked");
			Component barProto = Script(proto, "ProductBar", "buyButton", buy, "coinIcon", Script(Visible(Node(proto, "CoinIcon")), "UVSetter"));
			// A string[] also passes Convert's "as object[]" test by array covariance, so the
			// white list is copied into a new array of the field's element type.
			Component container = Script(bars, "ProductBarContainer", "protoBar", barProto, "dialogWindow", Dialog(root, "CoinStoreDialog"),
				"currencyWhiteList", new[] { "$", "€", "£" });
			if (container != null)
			{
				Type product = GameType("Product");
				// Each product needs a constructor taking three strings, an int and a bool;
				// otherwise Activator throws. The three objects become the prods collection
				// through Convert.
				Set(container, "prods", new object[]
				{
					Activator.CreateInstance(product, "com.snail.coins.small", "Handful of Eye Candies", "$0.99", 1000, false),
					Activator.CreateInstance(product, "com.snail.coins.medium", "Bag of Eye Candies", "$2.99", 3500, true),
					Activator.CreateInstance(product, "com.snail.coins.large", "Chest of Eye Candies", "$4.99", 7000, false),
				});
				GameObject indicator = Node(root, "ProgressIndicator");
				Set(container, "progressIndicator", Script(indicator, "ProgressIndicator", "fader", Visible(Node(indicator, "Fader"))));
			}
			BackButton(root, "CoinStoreBackButton");
		}

		static void ResultsScene()
		{
			GameObject root = new GameObject("ResultScreenMenu");
			Script(root, "ResultScreenMenu", "resultScreenCamera", ScreenCamera(root, "ResultsCamera"),
				"continueButton", Button(root, "ResultsContinueButton"), "showedSnail1", Snail(root, "ResultsSnail1"),
				"showedSnail2", Snail(root, "ResultsSnail2"), "showedSnail3", Snail(root, "ResultsSnail3"));
		}

		static void CreditsScene()
		{
			GameObject root = new GameObject("CreditsMenu");
			BackButton(root, "CreditsBackButton");
			Script(root, "CreditsMenu", "creditsMenuCamera", ScreenCamera(root, "CreditsMenuCamera"));
		}

		// ------------------------------------------------------------------ helpers

		/// <summary>
		/// Inspector references left empty (None) in the scenes, which the code fills at run time: MenuHandler's screen
		/// cameras and screens (each screen registers itself in its Start) and its end-screen controller; MenuPlayer's
		/// main-menu snail (the main menu hands it over).
		/// </summary>
		static bool LeftEmpty(FieldInfo field)
		{
			// Only MenuPlayer's snailOnMainMenu stays None. For MenuHandler, any Camera field
			// except loadScreenCamera stays None, and so does any MonoBehaviour field whose type
			// is not named Footer. Every other field returns false and may get a placeholder. For
			// example, footerProto has type Footer, so it returns false.
			if (field.DeclaringType.Name == "MenuPlayer")
				return field.Name == "snailOnMainMenu";
			if (field.DeclaringType.Name != "MenuHandler")
				return false;
			return field.FieldType == typeof(Camera) ? field.Name != "loadScreenCamera"
				: typeof(MonoBehaviour).IsAssignableFrom(field.FieldType) && field.FieldType.Name != "Footer";
		}

		/// <summary>The game class of this name.</summary>
		public static Type GameType(string name)
		{
			// Passing true makes a missing class throw rather than return null, so a misspelt
			// script name fails at the line that names it.
			return Type.GetType(name + ", Assembly-CSharp", true);
		}

		/// <summary>Adds the game script and sets its inspector values (name, value pairs).</summary>
		static Component Script(GameObject go, string typeName, params object[] values)
		{
			Type type = GameType(typeName);
			// Reusing an existing component lets later Script calls on the same object add values
			// to one component instead of adding a second.
			Component component = go.GetComponent(type) ?? go.AddComponent(type);
			// Values are read two at a time as name, then value. An odd trailing entry is ignored,
			// and a name that is not a string throws an InvalidCastException.
			for (int i = 0; i + 1 < values.Length; i += 2)
				Set(component, (string)values[i], values[i + 1]);
			return component;
		}

		/// <summary>Sets an inspector value: a field or property, "a.b" for a field of a field; arrays and lists from object[].</summary>
		static void Set(object target, string path, object value)
		{
			// A null value, or a Unity object that compares equal to null, leaves the member as it
			// was. That is how a Script or Button that came back null is skipped silently.
			if (target == null || value == null || (value is UnityEngine.Object && !(UnityEngine.Object)value))
				return;
			string[] parts = path.Split('.');
			// Every part of the path but the last is read in turn. For "buttonMessages.clicked",
			// the target becomes the value of buttonMessages, and clicked is then set on that
			// object.
			for (int i = 0; i < parts.Length - 1; i++)
				target = Member(target, parts[i]).GetValue(target);
			Accessor member = Member(target, parts[parts.Length - 1]);
			member.SetValue(target, Convert(value, member.Type));
		}

		static object Convert(object value, Type type)
		{
			// Only object[] is converted. An array type creates an array of its element type. Any
			// other type is taken as a generic list: its first type argument becomes the element
			// type, and a new list is made with a parameterless constructor and filled in order.
			object[] items = value as object[];
			if (items == null)
				return value;
			Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(element, items.Length);
				for (int i = 0; i < items.Length; i++)
					array.SetValue(items[i], i);
				return array;
			}
			IList list = (IList)Activator.CreateInstance(type);
			foreach (object item in items)
				list.Add(item);
			return list;
		}

		/// <summary>Gives an array field <paramref name="count"/> blank entries of its element type.</summary>
		static void Fill(Component component, string field, int count)
		{
			if (component == null)
				return;
			// The member must have an array type, and its element type needs a parameterless
			// constructor. Any value already in the field is replaced.
			Accessor member = Member(component, field);
			Type element = member.Type.GetElementType();
			Array array = Array.CreateInstance(element, count);
			for (int i = 0; i < count; i++)
				array.SetValue(FillData(Activator.CreateInstance(element), 0), i);
			member.SetValue(component, array);
		}

		/// <summary>
		/// Gives a field and a writable property one shape, so Set, Fill and path walks do not care
		/// which kind the name matched.
		/// </summary>
		sealed class Accessor
		{
			public FieldInfo Field;
			public PropertyInfo Property;
			public Type Type { get { return Field != null ? Field.FieldType : Property.PropertyType; } }
			public object GetValue(object target) { return Field != null ? Field.GetValue(target) : Property.GetValue(target); }
			public void SetValue(object target, object value) { if (Field != null) Field.SetValue(target, value); else Property.SetValue(target, value); }
		}

		static Accessor Member(object target, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			// The search starts at the runtime type and walks up its base types. At each level a
			// declared field wins over a writable property, so a property in a derived class is
			// found before a field of the same name in a base class.
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, flags | BindingFlags.DeclaredOnly);
				if (field != null)
					return new Accessor { Field = field };
				PropertyInfo property = type.GetProperty(name, flags | BindingFlags.DeclaredOnly);
				if (property != null && property.CanWrite)
					return new Accessor { Property = property };
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}

		/// <summary>A child GameObject of <paramref name="parent"/>.</summary>
		static GameObject Node(GameObject parent, string name)
		{
			// An existing child of that name is returned, so two calls with one name share a
			// single object, and builders can add to children that other builders made.
			Transform existing = parent.transform.Find(name);
			if (existing != null)
				return existing.gameObject;
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		/// <summary>Gives the object a collider, so that touches reach it.</summary>
		static GameObject Touchable(GameObject go)
		{
			go.AddComponent<BoxCollider>();
			return go;
		}

		/// <summary>Gives the object a mesh and its renderer.</summary>
		static GameObject Visible(GameObject go)
		{
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			return go;
		}

		/// <summary>A screen's camera with its AudioListener (the MenuHandler switches both).</summary>
		static Camera ScreenCamera(GameObject root, string name)
		{
			GameObject go = Node(root, name);
			Camera camera = go.AddComponent<Camera>();
			// Every screen camera here is orthographic and carries its own AudioListener, so there
			// is one listener for each screen camera.
			camera.orthographic = true;
			go.AddComponent<AudioListener>();
			return camera;
		}

		/// <summary>A button of the screens (a ThreeStateUVButton with its collider), named for the host's "click".</summary>
		static Component Button(GameObject parent, string name)
		{
			return Script(Visible(Touchable(Node(parent, name))), "ThreeStateUVButton");
		}

		/// <summary>A button that navigates back (BackButton reached through the button's messages).</summary>
		static Component BackButton(GameObject parent, string name)
		{
			Component button = Button(parent, name);
			if (button == null)
				return null;
			// The BackButton script sits on the button's own object, and the button's clicked
			// message is addressed to that object as "OnButtonClicked".
			Script(button.gameObject, "BackButton");
			Set(button, "buttonMessages.messageTarget", button.gameObject);
			Set(button, "buttonMessages.clicked", "OnButtonClicked");
			return button;
		}

		/// <summary>A snail model on the screen (the prefab "Prefabs/MenuSnail" with its SetSnailPartsScript).</summary>
		static Component Snail(GameObject root, string name)
		{
			// Each snail is a new instance of the registered snail prefab, renamed so the host's
			// commands can find it, and parented under the screen root. Script returns the
			// SetSnailPartsScript the instance already has, or adds one.
			GameObject snail = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/MenuSnail"));
			snail.name = name;
			snail.transform.parent = root.transform;
			return Script(snail, "SetSnailPartsScript");
		}

		/// <summary>The page dots under a slider: a table of tracker buttons made from "Prefabs/PageTracker".</summary>
		static Component PageTracker(GameObject parent, string name)
		{
			GameObject go = Node(parent, name);
			Script(go, "TableLayout");
			return Script(go, "ActivePageTracker", "trackerPrefab", Resources.Load("Prefabs/PageTracker"));
		}

		/// <summary>A dialog window with its two buttons.</summary>
		static Component Dialog(GameObject parent, string name)
		{
			GameObject go = Visible(Node(parent, name));
			Component dialog = Script(go, "DialogWindow", "tweenScale", Vector3.one, "scaleAnimationTime", 0.5f,
				"textLabel", Script(Node(go, name + "Text"), "TLabel"));
			Set(dialog, "leftButton", Button(go, name + "Left"));
			Set(dialog, "rightButton", Button(go, name + "Right"));
			return dialog;
		}

		/// <summary>A skill slot with the markers GUISkillSlot looks up.</summary>
		static Component SkillSlot(GameObject parent, string name)
		{
			GameObject go = Node(parent, name);
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>();
			foreach (string marker in new[] { "EmptyMarker", "NewMarker", "hider", "BuyMarker" })
				Node(go, marker).AddComponent<MeshRenderer>();
			return Script(go, "GUISkillSlot", "enableDoubleClick", true);
		}

		/// <summary>
		/// The snail model as SetSnailPartsScript and ExtractSnailParts reach its parts: bodies 1-25 as the root's
		/// children 0-24, then the rig (child 25): CATRigHub002 takes the boost extension, CATRigHead holds the neck
		/// (child 0) and shells 1-21 (children 1-21); the head bone at the neck's end holds CATRigRArmPalm (the adornment's
		/// place, child 0) and heads 1-18. Every part has a renderer; the root carries SetSnailPartsScript.
		/// </summary>
		internal static void Snail(GameObject root)
		{
			// Bodies are made first, so body_01 to body_25 (D2 pads 1 to "01") are children 0 to
			// 24 and the rig made next is child 25.
			for (int i = 1; i <= 25; i++)
				SnailPart("body_" + i.ToString("D2"), root.transform);
			Transform rig = SnailBone("CATRigHub001", root.transform);
			SnailBone("CATRigHub002", rig);
			Transform shellRoot = SnailBone("CATRigHead", rig);
			// The neck chain is made before the shells loop, so CATRigNeck is child 0 of
			// CATRigHead and shell_01 to shell_21 are its children 1 to 21. Likewise, the palm is
			// made before the heads, so it is child 0 of the head bone.
			Transform headBone = SnailBone("CATRigHeadTop", SnailBone("CATRigNeck3", SnailBone("CATRigNeck2", SnailBone("CATRigNeck", shellRoot))));
			SnailBone("CATRigRArmPalm", headBone);
			for (int i = 1; i <= 18; i++)
				SnailPart("head_" + i.ToString("D2"), headBone);
			for (int i = 1; i <= 21; i++)
				SnailPart("shell_" + i.ToString("D2"), shellRoot);
			root.AddComponent<SetSnailPartsScript>();
		}

		static Transform SnailBone(string name, Transform parent)
		{
			GameObject bone = new GameObject(name);
			bone.transform.parent = parent;
			return bone.transform;
		}

		static void SnailPart(string name, Transform parent)
		{
			Transform part = SnailBone(name, parent);
			part.gameObject.AddComponent<MeshFilter>();
			// Each part gets its own Diffuse material named after the part, so setting one part's
			// material leaves the others unchanged.
			part.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse")) { name = name };
		}
	}
}
