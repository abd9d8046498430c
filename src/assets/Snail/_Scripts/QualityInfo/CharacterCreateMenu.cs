/*
 * Drives the part-customization screen. The player browses body, shell, adornment and extension
 * parts, sees them on a preview model, and buys or commits them with coins. Two selections are
 * kept side by side: snailPreview holds whatever is on display, while currentSnail holds the last
 * choice that was unlocked or paid for, and switching tab resets the preview back to currentSnail.
 * Start wires the button and coin events, and Initialize must run afterwards to load the player's
 * parts and pick the opening tab. Locked parts raise an animated buy sign, and confirmation
 * dialogs subscribe one-shot handlers that remove themselves when clicked; committing writes the
 * parts to the player, unlocks them in SkinsDB and loads the next scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Reference = AssemblyCSharp.Reference;
using UnityEngine;
using AssemblyCSharp.DBObj;

public class CharacterCreateMenu : MonoBehaviour
{
	#region Reference vars

	/// <summary>
	/// Tag placed on a dialog button to mark it as the buy-coins action;
	/// HandleMyWindowleftButtonhandleclicked compares tagInfo against it.
	/// </summary>
	private const string buyCoinButton = "BUY COIN";

	public DialogWindow tutorialDialog;
	public Camera customizeCamera;
	public BaseThreeStateButton backButton;
	public TLabel coinMesaure;
	public buttonHandler confirmButton;
	public SetSnailPartsScript snailPreview;
	public RadioButtonGroupContainer partList;
	public BuildPartSelectorBar partSelectorBuilder;

	#endregion

	#region Globals

	private MenuHandler menuHandler;
	private MenuPlayer menuPlayer;

	private SelectedPartMode partMode = SelectedPartMode.SHELL;
	/// <summary>
	/// Committed part codes in the order head, shell, adornment, extension. They map to the
	/// player's PartCodes indices 0, 2, 3 and 4; index 1 is never copied here.
	/// </summary>
	private int[] currentSnail = new int[4];

	private SkinsDB mySkins;
	/// <summary>
	/// Price of the pending purchase, shared between methods. checkBodyParts and
	/// RefreshIconsWhenTableClicked set it before a dialog opens, and buyCurrentBodyPart and
	/// HandleMyWindowleftButtonhandleclicked deduct it later.
	/// </summary>
	private int currency;

	#endregion

	#region UI reference vars

	//CoinStore button
	public ThreeStateUVButton coinStore;

	//Chained Up sign 
	public MeshRenderer chainedSign;

	/// <summary>
	/// Atlas regions for the chained sign, chosen by extension code: code 0 uses free, and codes 1
	/// to 3 use tier1 to tier3.
	/// </summary>
	[Serializable]
	public class ChainedSignAtlas
	{
		public UVUtils.AtlasImagePosition free;
		public UVUtils.AtlasImagePosition tier1;
		public UVUtils.AtlasImagePosition tier2;
		public UVUtils.AtlasImagePosition tier3;
	}

	public ChainedSignAtlas chainedSignAtlas;

	public Transform speedBarTransform;

	public UVSetter chainedSignUVSetter;

	//bodyPart Name label
	public TLabel bodyPartNameLabel;

	//Buy Now Sign
	public GameObject buyNowSign;

	public TLabel buyNowSignPrice;

	public ParticleEmitter peBuyNowSign;

	public ParticleEmitter peGlowBuyNowSign;

	/// <summary>
	/// Fixed atlas regions for the custom dialog buttons. Each normal and clicked pair shares a row
	/// and a 434 by 131 size; the normal image sits at XPos 446, and the clicked image leaves XPos
	/// at its default.
	/// </summary>
	[Serializable]
	public class DialogAtlas
	{
		public readonly UVUtils.AtlasImagePosition
			buyButtonNormal = new UVUtils.AtlasImagePosition()
			{
				XPos = 446,
				YPos = 920,
				Height = 131,
				Width = 434
			},
			buyButtonClicked = new UVUtils.AtlasImagePosition()
			{
				YPos = 920,
				Height = 131,
				Width = 434
			},
			cancelButtonNormal = new UVUtils.AtlasImagePosition()
			{
				XPos = 446,
				YPos = 639,
				Height = 131,
				Width = 434
			},
			cancelButtonClicked = new UVUtils.AtlasImagePosition()
			{
				YPos = 639,
				Height = 131,
				Width = 434
			},
			buyCoinButtonNormal = new UVUtils.AtlasImagePosition()
			{
				XPos = 446,
				YPos = 1064,
				Height = 131,
				Width = 434
			},
			buyCoinButtonClicked = new UVUtils.AtlasImagePosition()
			{
				YPos = 1064,
				Height = 131,
				Width = 434
			};
	}

	private DialogAtlas myUvAtlas = new DialogAtlas();

	/// <summary>
	/// True from the moment the buy sign starts sliding in until it starts sliding out. It guards
	/// switchBuyButtonOn and switchBuyButtonOff so that a repeated call does not restart the tween.
	/// </summary>
	private bool buyNowIsOn = false;
	public BaseThreeStateButton buyNowButton;

	private Vector3 buyNowSignPricePosition;

	#endregion

	#region Scene process vars

	public int redirectOnSave = -1;
	public int arrivedFromScene = -1;

	#endregion

	#region Private methods

	/// <summary>
	/// Each lookup is wrapped separately, so a missing MenuHandler does not stop the MenuPlayer
	/// lookup. On failure only a message is printed and the field stays null.
	/// </summary>
	void Start()
	{
		// Assign the MenuHandler script
		try
		{
			menuHandler = GameObject.Find("MenuHandler").GetComponent<MenuHandler>();
			menuHandler.customizeMenuCamera = customizeCamera;
			menuHandler.customizeMenu = this;
			// The camera is handed to MenuHandler and switched off here; MenuHandler then receives
			// this object and its scene id through CheckInScene.
			customizeCamera.enabled = false;

			menuHandler.CheckInScene(menuHandler.customizeMenuSceneId, this.gameObject);
		}
		catch (Exception)
		{
			print("An error occured during search for MenuHandler!");
		}

		// Assign MenuPlayer script
		try
		{
			menuPlayer = GameObject.Find("MenuPlayer").GetComponent<MenuPlayer>();
		}
		catch (Exception)
		{
			print("An error occured during search for MenuPlayer!");
		}

		backButton.clicked += backButton_OnClick;

		// Without in-app purchasing, the coin store button is made unclickable instead of getting
		// a handler.
		if (PluginManager.activePlugins.inAppPurchasing)
		{
			coinStore.clicked += HandleCoinStorehandleclicked;
		}
		else
		{
			coinStore.clickable = false;
		}

		buyNowSignPricePosition = buyNowSignPrice.transform.position;

		buyNowButton.clicked += HandleBuyNowButtonhandleclicked;

		// Tab clicks on partList go to RefreshIconsWhenTableClicked, and icon clicks in the
		// selector bar's radio group go to RefreshWhenIconClicked.
		partList.OneOfMyButtonsClicked += RefreshIconsWhenTableClicked;
		partSelectorBuilder.gameObject.GetComponent<RadioButtonGroupContainer>().OneOfMyButtonsClicked +=
			RefreshWhenIconClicked;

		// Keeps the coin label in step with any change to the coin count; OnDestroy removes this
		// handler.
		CoinsDB.getInstance().OnCoinChanged += HandleCoinsDBOnCoinChanged;
	}

	/// <summary>
	/// Prepares the screen each time it opens and relies on Start having found menuPlayer. When
	/// isTuning is true the screen opens on the extension tab, otherwise on the body tab. Both the
	/// preview and currentSnail are loaded from the player's PartCodes, so nothing starts out
	/// pending.
	/// </summary>
	public void Initialize(bool isTuning)
	{
		var openingScreenParams = new Dictionary<string, string>();
		openingScreenParams.Add("lastScreen",
			MenuHandler.Instance.GetLevelNameByLevelNumber(MenuHandler.GetInstance().LastLoadedScene));

		FlurryManager.LogEvent("tuning_screen", openingScreenParams);

		// A saved progress of 0 marks a first visit, so the intro dialog is shown; the done and
		// popup handlers later raise it to 1.
		if (PlayerProgressDB.Load() == 0)
		{
			tutorialDialog.ShowDialog("This is the Upgrade Pit, where you can customize your zombie.",
				DialogWindow.DialogButtons.OK);
		}

		coinMesaure.Text = CoinsDB.getInstance().load().ToString();

		snailPreview.head = menuPlayer.CurrentSnail.PartCodes[0];
		snailPreview.shell = menuPlayer.CurrentSnail.PartCodes[2];
		snailPreview.adornment = menuPlayer.CurrentSnail.PartCodes[3];
		snailPreview.extension = menuPlayer.CurrentSnail.PartCodes[4];

		if (isTuning)
		{
			partMode = SelectedPartMode.EXTENSION;
		}
		else
		{
			partMode = SelectedPartMode.BODY;
		}

		currentSnail[0] = menuPlayer.CurrentSnail.PartCodes[0];
		currentSnail[1] = menuPlayer.CurrentSnail.PartCodes[2];
		currentSnail[2] = menuPlayer.CurrentSnail.PartCodes[3];
		currentSnail[3] = menuPlayer.CurrentSnail.PartCodes[4];

		partList.Initialize((int) partMode);

		// Sets the chained sign and speed bar for the opening tab. The speed bar's x scale grows
		// by a quarter per extension tier, so code 2 gives 0.5. Codes outside 0 to 3 leave both
		// untouched, and an adornment code of 0 hides the sign.
		switch (partMode)
		{
			case SelectedPartMode.BODY:
				chainedSign.gameObject.SetActiveRecursively(true);
				chainedSignUVSetter.SetUVs(chainedSignAtlas.free);
				switchBuyButtonOff();
				speedBarTransform.localScale = new Vector3(0f, 1f, 1f);
				break;

			case SelectedPartMode.SHELL:
				chainedSign.gameObject.SetActiveRecursively(true);
				chainedSignUVSetter.SetUVs(chainedSignAtlas.free);
				switchBuyButtonOff();
				speedBarTransform.localScale = new Vector3(0f, 1f, 1f);
				break;

			case SelectedPartMode.ADORNMENT:
				if (currentSnail[2] != 0)
				{
					chainedSign.gameObject.SetActiveRecursively(true);
				}
				else
				{
					chainedSign.gameObject.SetActiveRecursively(false);
				}
				chainedSignUVSetter.SetUVs(chainedSignAtlas.free);
				switchBuyButtonOff();
				speedBarTransform.localScale = new Vector3(0f, 1f, 1f);
				break;

			case SelectedPartMode.EXTENSION:
				switch (currentSnail[3])
				{
					case 0:
						chainedSignUVSetter.SetUVs(chainedSignAtlas.free);
						speedBarTransform.localScale = new Vector3(0f, 1f, 1f);
						switchBuyButtonOff();
						chainedSign.gameObject.SetActiveRecursively(false);
						break;
					case 1:
						chainedSign.gameObject.SetActiveRecursively(true);
						chainedSignUVSetter.SetUVs(chainedSignAtlas.tier1);
						speedBarTransform.localScale = new Vector3(0.25f, 1f, 1f);
						switchBuyButtonOff();
						break;
					case 2:
						chainedSign.gameObject.SetActiveRecursively(true);
						chainedSignUVSetter.SetUVs(chainedSignAtlas.tier2);
						speedBarTransform.localScale = new Vector3(0.5f, 1f, 1f);
						switchBuyButtonOff();
						break;
					case 3:
						chainedSign.gameObject.SetActiveRecursively(true);
						chainedSignUVSetter.SetUVs(chainedSignAtlas.tier3);
						speedBarTransform.localScale = new Vector3(0.75f, 1f, 1f);
						switchBuyButtonOff();
						break;
				}
				break;
		}


		// SetPartNameLabel below reads this bar's selected icon, so the bar is initialized first
		// with the tab and the matching preview value.
		if (isTuning)
		{
			partSelectorBuilder.Initialize(partMode, snailPreview.extension);
		}
		else
		{
			partSelectorBuilder.Initialize(partMode, snailPreview.body);
		}

		// Skin unlock data is loaded here because checkBodyParts reads mySkins.
		mySkins = SkinsDB.getInstance();
		mySkins.load();

		SetPartNameLabel(true);
	}


	void OnDestroy()
	{
		CoinsDB.getInstance().OnCoinChanged -= HandleCoinsDBOnCoinChanged;
	}

	void HandleCoinsDBOnCoinChanged(int newCoinAmount)
	{
		coinMesaure.Text = newCoinAmount.ToString();
	}

	//will buy the current selected body part
	void HandleBuyNowButtonhandleclicked(BaseThreeStateButton button)
	{
		buyCurrentBodyPart();
	}

	/// <summary>
	/// Buys the icon selected in the selector bar, whose GameObject name holds its numeric part
	/// code, and overwrites currency with that icon's price. If the coins cover the price, the
	/// whole preview becomes the committed selection, the price is taken off the saved coin count,
	/// the player's parts are written, and every previewed part is unlocked and saved. Otherwise an
	/// insufficient-funds dialog is shown and nothing changes.
	/// </summary>
	void buyCurrentBodyPart()
	{
		SnailParts part =
			Reference.BodypartLoader.DecodeFromCode(int.Parse(partSelectorBuilder.radioButtonGroup.SelectedButton.name));

		var id = part.partcode;
		currency = part.price;

		// Example: a price of 150 with 200 coins passes and leaves 50, while a price of 150 with
		// 100 coins shows the dialog.
		if (currency <= CoinsDB.getInstance().load())
		{
			switchBuyButtonOff();

			currentSnail[0] = snailPreview.head;
			currentSnail[1] = snailPreview.shell;
			currentSnail[2] = snailPreview.adornment;
			currentSnail[3] = snailPreview.extension;

			var myCoins = CoinsDB.getInstance();
			myCoins.load();
			myCoins.CoinCount -= currency;
			myCoins.save();

			coinMesaure.Text = CoinsDB.getInstance().load().ToString();
			coinMesaure.forceRedraw();

			menuPlayer.CurrentSnail.PartCodes[0] = currentSnail[0];
			menuPlayer.CurrentSnail.PartCodes[2] = currentSnail[1];
			menuPlayer.CurrentSnail.PartCodes[3] = currentSnail[2];
			menuPlayer.CurrentSnail.PartCodes[4] = currentSnail[3];

			SkinsDB.getInstance().unlockSkin(SnailPartType.SHELL, currentSnail[1], menuPlayer.CurrentSnail.Name);
			SkinsDB.getInstance().unlockSkin(SnailPartType.ADORNMENT, currentSnail[2], menuPlayer.CurrentSnail.Name);
			// Extension codes are cumulative tiers, so code 3 unlocks tiers 1, 2 and 3, and code 0
			// unlocks none.
			for (int i = 1; i <= currentSnail[3]; i++)
				SkinsDB.getInstance().unlockSkin(SnailPartType.EXTENSION, i, menuPlayer.CurrentSnail.Name);
			SkinsDB.getInstance().unlockSkin(SnailPartType.BODY, currentSnail[0], menuPlayer.CurrentSnail.Name);

			SkinsDB.getInstance().save();

			menuPlayer.CurrentSnail.SaveMeFull();
		}
		else
		{
			tutorialDialog.ShowDialog("You don't have enough Eye Candies!", DialogWindow.DialogButtons.OK);
		}
	}

	/// <summary>
	/// Uses the MenuHandler singleton through a local variable rather than the field set in Start.
	/// </summary>
	void HandleCoinStorehandleclicked(BaseThreeStateButton button)
	{
		var menuHandler = MenuHandler.GetInstance();
		menuHandler.LoadScene(menuHandler.coinStoreMenuSceneId);
	}

	/// <summary>
	/// Routes a button by its tagInfo. "DONE" commits and leaves; any other tag is treated as a
	/// SelectedPartMode name and passed to tableButtonClicked.
	/// </summary>
	void HandleMyWindowrightButtonhandleclicked(BaseThreeStateButton button)
	{
		if (button.tagInfo == "DONE")
		{
			doneClicked();
		}
		else
		{
			tableButtonClicked(button.tagInfo);
		}
	}

	/// <summary>
	/// For the buy-coins tag, this opens the coin store when purchasing is available and otherwise
	/// warns of too few coins. For any other tag, it commits the preview, deducts the currency
	/// stored earlier, and then either finishes or switches tab.
	/// </summary>
	void HandleMyWindowleftButtonhandleclicked(BaseThreeStateButton button)
	{
		if (button.tagInfo == CharacterCreateMenu.buyCoinButton) //buy coins confirmation 
		{
			if (PluginManager.activePlugins.inAppPurchasing)
			{
				menuHandler.LoadScene(menuHandler.coinStoreMenuSceneId);
			}
			else
			{
				tutorialDialog.ShowDialog("You don't have enough Eye Candies!", DialogWindow.DialogButtons.OK);
			}
		}
		else
		{
			currentSnail[0] = snailPreview.head;
			currentSnail[1] = snailPreview.shell;
			currentSnail[2] = snailPreview.adornment;
			currentSnail[3] = snailPreview.extension;

			var myCoins = CoinsDB.getInstance();
			myCoins.load();
			myCoins.CoinCount -= currency;
			myCoins.save();

			coinMesaure.Text = CoinsDB.getInstance().load().ToString();
			coinMesaure.forceRedraw();

			if (button.tagInfo == "DONE")
				doneClicked();
			else
				tableButtonClicked(button.tagInfo);
		}
	}

	/// <summary>
	/// Handles an icon pick. The icon's name is its part code, which is decoded into a part whose
	/// type picks the branch. For body, shell, adornment and extension the preview shows the pick,
	/// but currentSnail takes it only when it is unlocked, so a locked pick stays pending and shows
	/// the buy sign.
	/// </summary>
	void RefreshWhenIconClicked(BaseRadioButtonGroup button)
	{
		SnailParts part = Reference.BodypartLoader.DecodeFromCode(int.Parse(button.name));

		if (part.snailpart != SelectedPartMode.EXTENSION)
		{
			bodyPartNameLabel.Text = part.name;
		}
		else
		{
			bodyPartNameLabel.Text = string.Empty;
		}


		switch (part.snailpart)
		{
			case SelectedPartMode.BODY:
				chainedSign.gameObject.SetActiveRecursively(true);
				snailPreview.head = part.partcode;
				chainedSignUVSetter.SetUVs(chainedSignAtlas.free);
				speedBarTransform.localScale = new Vector3(0f, 1f, 1f);
				switchBuyButtonOff();

				// Both checks commit on unlock. CheckHandleLocked also hides or shows the buy sign
				// with the price, which is why it runs even when the first check has already
				// committed.
				if (SkinsDB.getInstance().isPartUnlocked(SnailPartType.BODY, part.partcode, menuPlayer.CurrentSnail.Name))
					currentSnail[0] = part.partcode;

				if (!CheckHandleLocked(SnailPartType.BODY, SelectedPartMode.BODY, part.partcode))
					currentSnail[0] = part.partcode;

				break;
			case SelectedPartMode.SHELL:
				chainedSign.gameObject.SetActiveRecursively(true);
				snailPreview.shell = part.partcode;
				chainedSignUVSetter.SetUVs(chainedSignAtlas.free);
				speedBarTransform.localScale = new Vector3(0f, 1f, 1f);
				switchBuyButtonOff();

				if (SkinsDB.getInstance().isPartUnlocked(SnailPartType.SHELL, part.partcode, menuPlayer.CurrentSnail.Name))
					currentSnail[1] = part.partcode;

				if (!CheckHandleLocked(SnailPartType.SHELL, SelectedPartMode.SHELL, part.partcode))
					currentSnail[1] = part.partcode;

				break;
			case SelectedPartMode.ADORNMENT:
				// Adornment code 0 is never charged by checkBodyParts, and the sign is hidden for
				// it.
				if (part.partcode != 0)
				{
					chainedSign.gameObject.SetActiveRecursively(true);
				}
				else
				{
					chainedSign.gameObject.SetActiveRecursively(false);
				}
				snailPreview.adornment = part.partcode;
				chainedSignUVSetter.SetUVs(chainedSignAtlas.free);
				speedBarTransform.localScale = new Vector3(0f, 1f, 1f);
				switchBuyButtonOff();

				if (SkinsDB.getInstance().isPartUnlocked(SnailPartType.ADORNMENT, part.partcode, menuPlayer.CurrentSnail.Name))
					currentSnail[2] = part.partcode;

				if (!CheckHandleLocked(SnailPartType.ADORNMENT, SelectedPartMode.ADORNMENT, part.partcode))
					currentSnail[2] = part.partcode;

				break;
			case SelectedPartMode.SKIN:
				break;
			case SelectedPartMode.EXTENSION:
				snailPreview.extension = part.partcode;
				// Extension picks animate the speed bar over 0.5 seconds at a quarter per tier, so
				// tier 3 reaches 0.75; tab switches set the scale at once instead. Code 0 sets the
				// scale to 0 directly.
				switch (part.partcode)
				{
					case 0:
						chainedSignUVSetter.SetUVs(chainedSignAtlas.free);
						speedBarTransform.localScale = new Vector3(0f, 1f, 1f);
						chainedSign.gameObject.SetActiveRecursively(false);
						break;
					case 1:
						chainedSign.gameObject.SetActiveRecursively(true);
						chainedSignUVSetter.SetUVs(chainedSignAtlas.tier1);
						iTween.ScaleTo(speedBarTransform.gameObject, new Vector3(0.25f, 1f, 1f), 0.5f);

						break;
					case 2:
						chainedSign.gameObject.SetActiveRecursively(true);
						chainedSignUVSetter.SetUVs(chainedSignAtlas.tier2);
						iTween.ScaleTo(speedBarTransform.gameObject, new Vector3(0.5f, 1f, 1f), 0.5f);

						break;
					case 3:
						chainedSign.gameObject.SetActiveRecursively(true);
						chainedSignUVSetter.SetUVs(chainedSignAtlas.tier3);
						iTween.ScaleTo(speedBarTransform.gameObject, new Vector3(0.75f, 1f, 1f), 0.5f);

						break;
				}

				// For extensions, only the lock check decides whether the pick is committed.
				if (!CheckHandleLocked(SnailPartType.EXTENSION, SelectedPartMode.EXTENSION, part.partcode))
					currentSnail[3] = part.partcode;

				break;
		}
	}

	/// <summary>
	/// Handles a tab click or the DONE button. checkBodyParts runs first to find any previewed part
	/// that is still locked and to total its price. With nothing pending, DONE commits and a tab
	/// click switches tab; otherwise a custom two-button dialog is set up and shown, and its
	/// one-shot handlers decide what happens next.
	/// </summary>
	void RefreshIconsWhenTableClicked(BaseRadioButtonGroup button)
	{
		SelectedPartMode partThatRequiresPurchase = checkBodyParts();

		if (button.name == "DONE")
		{
			if (partThatRequiresPurchase == SelectedPartMode.NONE)
			{
				doneClicked();
			}
			else
			{
				// On DONE with parts pending, the offer and its price cover only the previewed
				// extension, replacing the total that checkBodyParts put in currency. The left
				// button becomes Buy when the coins cover that price and Buy Coins otherwise.
				int partId = Reference.BodypartLoader.CodeFromBodyPart(SelectedPartMode.EXTENSION,
					snailPreview.extension);

				currency = Reference.BodypartLoader.DecodeFromCode(partId).price;

				if (currency <= CoinsDB.getInstance().load())
				{
					tutorialDialog.onLeftClicked += HandlePopupLeftButtonClicked;
					tutorialDialog.leftButton.normalImage = myUvAtlas.buyButtonNormal;
					tutorialDialog.leftButton.clickedImage = myUvAtlas.buyButtonClicked;
				}
				else
				{
					tutorialDialog.onLeftClicked += HandlePopupBuyCoinLeftButtonClicked;
					tutorialDialog.leftButton.normalImage = myUvAtlas.buyCoinButtonNormal;
					tutorialDialog.leftButton.clickedImage = myUvAtlas.buyCoinButtonClicked;
				}

				// The cancel handler, HandlePopupRightButtonClicked, leaves the screen without
				// committing the preview.
				tutorialDialog.onRightClicked += HandlePopupRightButtonClicked;
				tutorialDialog.rightButton.normalImage = myUvAtlas.cancelButtonNormal;
				tutorialDialog.rightButton.clickedImage = myUvAtlas.cancelButtonClicked;

				// last parameter of show dialog is just a sign for the parent dialog window not to create a new set of buttons but use the button info/location written from above

				switch (snailPreview.extension)
				{
					case 1:
						tutorialDialog.ShowDialog("Do you really want to buy the Bronze speed package?",
							DialogWindow.DialogButtons.LeftRightCustom);
						break;
					case 2:
						tutorialDialog.ShowDialog("Do you really want to buy the Silver speed package?",
							DialogWindow.DialogButtons.LeftRightCustom);
						break;
					case 3:
						tutorialDialog.ShowDialog("Do you really want to buy the Gold speed package?",
							DialogWindow.DialogButtons.LeftRightCustom);
						break;
					// For extension codes other than 1 to 3, no dialog appears, and
					// HandlePopupLeftButtonClicked and HandlePopupRightButtonClicked are removed
					// so they cannot fire on a later dialog.
					default:
						tutorialDialog.onLeftClicked -= HandlePopupLeftButtonClicked;
						tutorialDialog.onRightClicked -= HandlePopupRightButtonClicked;
						break;
				}
			}
		}
		else if (partThatRequiresPurchase == SelectedPartMode.NONE)
		{
			tableButtonClicked(button.name);
		}
		else
		{
			// Switching tab while a locked part is pending: the offer names the part that
			// checkBodyParts reported, priced on its own. Both buttons carry the target tab name
			// in tagInfo, so either answer continues to that tab.
			int id = GetPartID(partThatRequiresPurchase);

			currency = Reference.BodypartLoader.DecodeFromCode(id).price;

			tutorialDialog.leftButton.normalImage = myUvAtlas.buyButtonNormal;
			tutorialDialog.leftButton.clickedImage = myUvAtlas.buyButtonClicked;

			tutorialDialog.onLeftClicked += HandleTableButtonPopupLeftButtonClicked;
			tutorialDialog.leftButton.tagInfo = button.name;

			tutorialDialog.onRightClicked += HandleTableButtonPopupRightButtonClicked;
			tutorialDialog.rightButton.tagInfo = button.name;

			tutorialDialog.rightButton.normalImage = myUvAtlas.cancelButtonNormal;
			tutorialDialog.rightButton.clickedImage = myUvAtlas.cancelButtonClicked;


			tutorialDialog.ShowDialog(
				string.Format("Would you like to buy the {0}?", Reference.BodypartLoader.DecodeFromCode(id).name),
				DialogWindow.DialogButtons.LeftRightCustom);
		}
	}

	/// <summary>
	/// Converts the previewed code for a part type into its catalogue id through CodeFromBodyPart;
	/// any other mode yields -1.
	/// </summary>
	private int GetPartID(SelectedPartMode partToBeUnlocked)
	{
		int code = -1;
		switch (partToBeUnlocked)
		{
			case SelectedPartMode.BODY:
				code = Reference.BodypartLoader.CodeFromBodyPart(SelectedPartMode.BODY, snailPreview.body);
				break;

			case SelectedPartMode.SHELL:
				code = Reference.BodypartLoader.CodeFromBodyPart(SelectedPartMode.SHELL, snailPreview.shell);
				break;

			case SelectedPartMode.ADORNMENT:
				code = Reference.BodypartLoader.CodeFromBodyPart(SelectedPartMode.ADORNMENT, snailPreview.adornment);
				break;

			case SelectedPartMode.EXTENSION:
				code = Reference.BodypartLoader.CodeFromBodyPart(SelectedPartMode.EXTENSION, snailPreview.extension);
				break;

			default:
				break;
		}

		return code;
	}

	/// <summary>
	/// Shows or hides the name label's mesh when one exists. When shown, the text comes from the
	/// currently selected icon, whose name must parse as an int part code or int.Parse throws.
	/// </summary>
	private void SetPartNameLabel(bool isVisible)
	{
		if (bodyPartNameLabel.getMeshBuilderObject())
		{
			bodyPartNameLabel.getMeshBuilderObject().renderer.enabled = isVisible;
		}

		if (isVisible)
		{
			SnailParts part =
				Reference.BodypartLoader.DecodeFromCode(int.Parse(partSelectorBuilder.radioButtonGroup.SelectedButton.name));
			bodyPartNameLabel.Text = part.name;
		}
	}

	//two versions of popup handlers
	private void HandlePopupBuyCoinLeftButtonClicked(BaseThreeStateButton button)
	{
		//unhandle events
		tutorialDialog.onLeftClicked -= HandlePopupBuyCoinLeftButtonClicked;
		// Handlers are added with += every time a dialog is prepared, so each one-shot handler
		// removes itself and its partner before acting; otherwise they would pile up and fire
		// again on the next dialog.
		tutorialDialog.onRightClicked -= HandlePopupRightButtonClicked;

		//Load the coins store scene
		menuHandler.LoadScene(menuHandler.coinStoreMenuSceneId);

		//flurry 
		flurryTuningDone();
	}

	/// <summary>
	/// Declining the offer still switches to the tab stored in tagInfo. tableButtonClicked resets
	/// the preview to the committed parts, so the locked pick is dropped.
	/// </summary>
	private void HandleTableButtonPopupRightButtonClicked(BaseThreeStateButton button)
	{
		//unhandle events
		tutorialDialog.onRightClicked -= HandleTableButtonPopupRightButtonClicked;
		tutorialDialog.onLeftClicked -= HandleTableButtonPopupLeftButtonClicked;

		tableButtonClicked(button.tagInfo);
	}

	/// <summary>
	/// Accepting buys the selected icon and then switches to the stored tab. If the coins fall
	/// short, buyCurrentBodyPart only shows its dialog, and the switch still happens.
	/// </summary>
	private void HandleTableButtonPopupLeftButtonClicked(BaseThreeStateButton button)
	{
		//unhandle events
		tutorialDialog.onRightClicked -= HandleTableButtonPopupRightButtonClicked;
		tutorialDialog.onLeftClicked -= HandleTableButtonPopupLeftButtonClicked;

		buyCurrentBodyPart();
		tableButtonClicked(button.tagInfo);
	}

	/// <summary>
	/// Cancel on the DONE offer removes every handler the DONE dialog may have added, marks the
	/// first visit as done, and leaves without committing the preview. The scene loads only while
	/// the customize scene is the loaded one, falling back to the main scene when doneSceneId is 0
	/// or below.
	/// </summary>
	private void HandlePopupRightButtonClicked(BaseThreeStateButton button)
	{
		//unhandle events
		tutorialDialog.onLeftClicked -= HandlePopupLeftButtonClicked;
		tutorialDialog.onLeftClicked -= HandlePopupBuyCoinLeftButtonClicked;
		tutorialDialog.onRightClicked -= HandlePopupRightButtonClicked;

		//this may be confusing, but you are skipping customization altogether by pressing the back btn

		if (PlayerProgressDB.Load() == 0)
		{
			PlayerProgressDB.Save(1);
		}

		if (menuHandler.LoadedScene == menuHandler.customizeMenuSceneId)
		{
			if (menuHandler.doneSceneId <= 0)
			{
				menuHandler.doneSceneId = menuHandler.mainSceneId;
			}

			menuHandler.LoadScene(menuHandler.doneSceneId);
		}

		//flurry value
		flurryTuningDone();
	}

	/// <summary>
	/// Buy on the DONE offer purchases the part and then loads the done scene with the same
	/// main-scene fallback, whatever the purchase outcome.
	/// </summary>
	private void HandlePopupLeftButtonClicked(BaseThreeStateButton button)
	{
		//unhandle events
		tutorialDialog.onLeftClicked -= HandlePopupLeftButtonClicked;
		tutorialDialog.onRightClicked -= HandlePopupRightButtonClicked;

		buyCurrentBodyPart();

		if (menuHandler.doneSceneId <= 0)
			menuHandler.doneSceneId = menuHandler.mainSceneId;

		menuHandler.LoadScene(menuHandler.doneSceneId);

		if (PlayerProgressDB.Load() == 0)
		{
			PlayerProgressDB.Save(1);
		}

		flurryTuningDone();
	}

	/// <summary>
	/// Logs the player's saved part codes rather than the preview, then navigates back; nothing
	/// previewed is committed.
	/// </summary>
	private void backButton_OnClick(BaseThreeStateButton sender)
	{
		//flurry value
		var tuningBackScreenParams = new Dictionary<string, string>();
		tuningBackScreenParams.Add("body", menuPlayer.CurrentSnail.PartCodes[0].ToString());
		tuningBackScreenParams.Add("shell", menuPlayer.CurrentSnail.PartCodes[2].ToString());
		tuningBackScreenParams.Add("adornments", menuPlayer.CurrentSnail.PartCodes[3].ToString());
		tuningBackScreenParams.Add("boost settings", menuPlayer.CurrentSnail.PartCodes[4].ToString());

		FlurryManager.LogEvent("tuning_back", tuningBackScreenParams);

		menuHandler.NavigateBack();
	}

	/// <summary>
	/// Returns the previewed code for a tab, or -1 for any other mode.
	/// </summary>
	private int GetCurrentPartCodeByBodyPart(SelectedPartMode bodyPart)
	{
		switch (bodyPart)
		{
			case SelectedPartMode.BODY:
				return snailPreview.head;

			case SelectedPartMode.SHELL:
				return snailPreview.shell;

			case SelectedPartMode.ADORNMENT:
				return snailPreview.adornment;

			case SelectedPartMode.EXTENSION:
				return snailPreview.extension;

			default:
				return -1;
		}
	}

	/// <summary>
	/// Finds previewed parts that are locked for this player, sums their prices into currency, and
	/// returns one of them for the dialog text. The checks run adornment, extension, body, shell,
	/// and each later hit overwrites the result, so shell outranks the others. Example: a locked
	/// adornment at 50 and a locked shell at 100 return SHELL with currency 150.
	/// </summary>
	private SelectedPartMode checkBodyParts()
	{
		SelectedPartMode partThatRequiresPurchase = SelectedPartMode.NONE; // the purchase motive is needed in order to display a relevant msg to the customer 
		currency = 0;

		// A -1 from the SKIN lookup means the head code is not a skin, so all four parts are
		// checked. Otherwise only the body is checked, priced under its SKIN code.
		if (Reference.BodypartLoader.CodeFromBodyPart(SelectedPartMode.SKIN, snailPreview.head) == -1)
		{
			if (snailPreview.adornment != 0 &&
			    !mySkins.isPartUnlocked(SnailPartType.ADORNMENT, snailPreview.adornment, menuPlayer.CurrentSnail.Name))
			{
				partThatRequiresPurchase = SelectedPartMode.ADORNMENT;
				var id = Reference.BodypartLoader.CodeFromBodyPart(SelectedPartMode.ADORNMENT, snailPreview.adornment);
				currency += Reference.BodypartLoader.DecodeFromCode(id).price;
			}
			if (snailPreview.extension != 0 &&
			    !mySkins.isPartUnlocked(SnailPartType.EXTENSION, snailPreview.extension, menuPlayer.CurrentSnail.Name))
			{
				partThatRequiresPurchase = SelectedPartMode.EXTENSION;
				var id = Reference.BodypartLoader.CodeFromBodyPart(SelectedPartMode.EXTENSION, snailPreview.extension);
				currency += Reference.BodypartLoader.DecodeFromCode(id).price;
			}
			if (!mySkins.isPartUnlocked(SnailPartType.BODY, snailPreview.head, menuPlayer.CurrentSnail.Name))
			{
				partThatRequiresPurchase = SelectedPartMode.BODY;
				var id = Reference.BodypartLoader.CodeFromBodyPart(SelectedPartMode.BODY, snailPreview.head);
				currency += Reference.BodypartLoader.DecodeFromCode(id).price;
			}
			if (!mySkins.isPartUnlocked(SnailPartType.SHELL, snailPreview.shell, menuPlayer.CurrentSnail.Name))
			{
				partThatRequiresPurchase = SelectedPartMode.SHELL;
				var id = Reference.BodypartLoader.CodeFromBodyPart(SelectedPartMode.SHELL, snailPreview.shell);
				currency += Reference.BodypartLoader.DecodeFromCode(id).price;
			}
		}
		else if (!mySkins.isPartUnlocked(SnailPartType.BODY, snailPreview.head, menuPlayer.CurrentSnail.Name))
		{
			partThatRequiresPurchase = SelectedPartMode.BODY;
			var id = Reference.BodypartLoader.CodeFromBodyPart(SelectedPartMode.SKIN, snailPreview.head);
			currency += Reference.BodypartLoader.DecodeFromCode(id).price;
		}

		return partThatRequiresPurchase;
	}

	/// <summary>
	/// Commits currentSnail, not the preview, to the player, then unlocks and saves those parts. It
	/// then loads the done scene (the main scene if doneSceneId is 0 or below), records that the
	/// first visit is complete, and logs the final parts.
	/// </summary>
	private void doneClicked()
	{
		menuPlayer.CurrentSnail.PartCodes[0] = currentSnail[0];
		menuPlayer.CurrentSnail.PartCodes[2] = currentSnail[1];
		menuPlayer.CurrentSnail.PartCodes[3] = currentSnail[2];
		menuPlayer.CurrentSnail.PartCodes[4] = currentSnail[3];

		SkinsDB.getInstance().unlockSkin(SnailPartType.SHELL, currentSnail[1], menuPlayer.CurrentSnail.Name);
		SkinsDB.getInstance().unlockSkin(SnailPartType.ADORNMENT, currentSnail[2], menuPlayer.CurrentSnail.Name);
		for (int i = 1; i <= currentSnail[3]; i++)
			SkinsDB.getInstance().unlockSkin(SnailPartType.EXTENSION, i, menuPlayer.CurrentSnail.Name);

		SkinsDB.getInstance().unlockSkin(SnailPartType.BODY, currentSnail[0], menuPlayer.CurrentSnail.Name);
		SkinsDB.getInstance().save();

		menuPlayer.CurrentSnail.SaveMeFull();

		if (menuHandler.doneSceneId <= 0)
			menuHandler.doneSceneId = menuHandler.mainSceneId;

		menuHandler.LoadScene(menuHandler.doneSceneId);

		if (PlayerProgressDB.Load() == 0)
		{
			PlayerProgressDB.Save(1);
		}

		flurryTuningDone();
	}

	/// <summary>
	/// Reports the saved parts by name; each code is turned into a catalogue entry through
	/// GetBodyPartName.
	/// </summary>
	private void flurryTuningDone()
	{
		var tuningDoneScreenParams = new Dictionary<string, string>();
		tuningDoneScreenParams.Add("body", GetBodyPartName(SelectedPartMode.BODY, menuPlayer.CurrentSnail.PartCodes[1]));
		tuningDoneScreenParams.Add("shell",
			GetBodyPartName(SelectedPartMode.SHELL, menuPlayer.CurrentSnail.PartCodes[2]));
		tuningDoneScreenParams.Add("adornments",
			GetBodyPartName(SelectedPartMode.ADORNMENT, menuPlayer.CurrentSnail.PartCodes[3]));
		tuningDoneScreenParams.Add("boost settings",
			GetBodyPartName(SelectedPartMode.EXTENSION, menuPlayer.CurrentSnail.PartCodes[4]));

		FlurryManager.LogEvent("tuning_done", tuningDoneScreenParams);
	}

	/// <summary>
	/// Maps a mode-relative code to its catalogue id and returns that entry's name.
	/// </summary>
	private string GetBodyPartName(SelectedPartMode partMode, int code)
	{
		return
			Reference.BodypartLoader.DecodeFromCode(Reference.BodypartLoader.CodeFromBodyPart(partMode, code)).name;
	}

	/// <summary>
	/// Switches tab. The preview is reset to the committed parts, discarding any uncommitted pick,
	/// and buttonTag is parsed as a SelectedPartMode name; an unknown name makes Enum.Parse throw.
	/// The sign, speed bar and buy sign are set for the new tab, the committed parts are unlocked
	/// and saved, and the selector bar is rebuilt around the current part.
	/// </summary>
	private void tableButtonClicked(string buttonTag)
	{
		snailPreview.head = currentSnail[0];
		snailPreview.shell = currentSnail[1];
		snailPreview.adornment = currentSnail[2];
		snailPreview.extension = currentSnail[3];

		partMode = (SelectedPartMode) Enum.Parse(typeof (SelectedPartMode), buttonTag);
		int partid = 0;

		switch (partMode)
		{
			case SelectedPartMode.BODY:
				chainedSign.gameObject.SetActiveRecursively(true);
				chainedSignUVSetter.SetUVs(chainedSignAtlas.free);
				speedBarTransform.localScale = new Vector3(0f, 1f, 1f);
				switchBuyButtonOff();

				partid = snailPreview.head;
				// CheckHandleLocked is called here only for its effect on the buy sign; its return
				// value is ignored.
				CheckHandleLocked(SnailPartType.BODY, SelectedPartMode.BODY, currentSnail[0]);
				break;
			case SelectedPartMode.SHELL:
				chainedSign.gameObject.SetActiveRecursively(true);
				chainedSignUVSetter.SetUVs(chainedSignAtlas.free);
				speedBarTransform.localScale = new Vector3(0f, 1f, 1f);
				switchBuyButtonOff();

				partid = snailPreview.shell;
				CheckHandleLocked(SnailPartType.SHELL, SelectedPartMode.SHELL, currentSnail[1]);
				break;
			case SelectedPartMode.ADORNMENT:
				if (currentSnail[2] != 0)
				{
					chainedSign.gameObject.SetActiveRecursively(true);
				}
				else
				{
					chainedSign.gameObject.SetActiveRecursively(false);
				}
				chainedSignUVSetter.SetUVs(chainedSignAtlas.free);
				speedBarTransform.localScale = new Vector3(0f, 1f, 1f);
				switchBuyButtonOff();

				partid = snailPreview.adornment;
				CheckHandleLocked(SnailPartType.ADORNMENT, SelectedPartMode.ADORNMENT, currentSnail[2]);
				break;
			case SelectedPartMode.SKIN:
				break;
			case SelectedPartMode.EXTENSION:
				switch (currentSnail[3])
				{
					case 0:
						chainedSignUVSetter.SetUVs(chainedSignAtlas.free);
						speedBarTransform.localScale = new Vector3(0f, 1f, 1f);
						chainedSign.gameObject.SetActiveRecursively(false);
						break;
					case 1:
						chainedSign.gameObject.SetActiveRecursively(true);
						chainedSignUVSetter.SetUVs(chainedSignAtlas.tier1);
						speedBarTransform.localScale = new Vector3(0.25f, 1f, 1f);
						break;
					case 2:
						chainedSign.gameObject.SetActiveRecursively(true);
						chainedSignUVSetter.SetUVs(chainedSignAtlas.tier2);
						speedBarTransform.localScale = new Vector3(0.5f, 1f, 1f);
						break;
					case 3:
						chainedSign.gameObject.SetActiveRecursively(true);
						chainedSignUVSetter.SetUVs(chainedSignAtlas.tier3);
						speedBarTransform.localScale = new Vector3(0.75f, 1f, 1f);
						break;
				}

				{
					partid = snailPreview.extension;
					CheckHandleLocked(SnailPartType.EXTENSION, SelectedPartMode.EXTENSION, currentSnail[3]);
				}
				break;
		}

		// Because the preview now equals currentSnail, these unlocks cover the committed parts, so
		// checkBodyParts will not charge for them later.
		SkinsDB.getInstance().unlockSkin(SnailPartType.SHELL, snailPreview.shell, menuPlayer.CurrentSnail.Name);
		SkinsDB.getInstance().unlockSkin(SnailPartType.ADORNMENT, snailPreview.adornment, menuPlayer.CurrentSnail.Name);
		for (int i = 1; i <= snailPreview.extension; i++)
			SkinsDB.getInstance().unlockSkin(SnailPartType.EXTENSION, i, menuPlayer.CurrentSnail.Name);
		SkinsDB.getInstance().unlockSkin(SnailPartType.BODY, snailPreview.head, menuPlayer.CurrentSnail.Name);
		SkinsDB.getInstance().save();

		partSelectorBuilder.Refresh(partMode, partid);

		// The name label is hidden on the extension tab, which matches RefreshWhenIconClicked
		// clearing it for extensions.
		SetPartNameLabel(partMode != SelectedPartMode.EXTENSION);
	}

	/// <summary>
	/// Returns false and drops the buy sign when SkinsDB reports the part as unlocked. Otherwise it
	/// writes the part's price onto the sign, shows the sign and returns true. Callers commit a
	/// pick only on false.
	/// </summary>
	private bool CheckHandleLocked(SnailPartType partType, SelectedPartMode partMode, int partCode)
	{
		if (SkinsDB.getInstance().CheckHandlePartUnlocked(partType, partMode, partCode, menuPlayer.CurrentSnail.Name))
		{
			switchBuyButtonOff();
			return false;
		}
		else
		{
			SnailParts part = Reference.BodypartLoader.DecodeFromCode(
				Reference.BodypartLoader.CodeFromBodyPart(partMode, partCode));
			buyNowSignPrice.Text =
				Reference.BodypartLoader.DecodeFromCode(
					Reference.BodypartLoader.CodeFromBodyPart(partMode, partCode)).price.ToString();
			buyNowSignPrice.forceRedrawImmediate();
			switchBuyButtonOn();
			return true;
		}
	}

	/// <summary>
	/// The sign slides to local z 5.37228 in 0.3 seconds with both emitters on. The buy button is
	/// enabled only in switchBuyButtonOnComplete, so it cannot be pressed mid-slide.
	/// </summary>
	private void switchBuyButtonOn()
	{
		if (!buyNowIsOn)
		{
			peBuyNowSign.emit = true;
			peGlowBuyNowSign.emit = true;
			buyNowSign.renderer.enabled = true;
			iTween.MoveTo(buyNowSign,
				iTween.Hash("isLocal", true, "position", new Vector3(0f, -10f, 5.37228f), "time", 0.3f, "oncomplete",
					"switchBuyButtonOnComplete", "oncompletetarget", gameObject));
			buyNowIsOn = true;
		}
	}

	/// <summary>
	/// iTween calls this by name through oncomplete on this GameObject, so renaming the method
	/// breaks the callback.
	/// </summary>
	private void switchBuyButtonOnComplete()
	{
		buyNowButton.ButtonState = ButtonState.Enabled;
		buyNowSignPrice.forceRedrawImmediate();
	}

	/// <summary>
	/// The button is disabled at once, while the emitters and renderer stay on during the
	/// 1.3-second slide back to z 0; switchBuyButtonOffComplete turns them off.
	/// </summary>
	private void switchBuyButtonOff()
	{
		if (buyNowIsOn)
		{
			buyNowButton.ButtonState = ButtonState.Disabled;
			iTween.MoveTo(buyNowSign,
				iTween.Hash("isLocal", true, "position", new Vector3(0f, -10f, 0f), "time", 1.3f, "oncomplete",
					"switchBuyButtonOffComplete", "oncompletetarget", gameObject));
			buyNowIsOn = false;
		}
	}

	/// <summary>
	/// Also an iTween oncomplete target that is called by name.
	/// </summary>
	private void switchBuyButtonOffComplete()
	{
		peBuyNowSign.emit = false;
		peGlowBuyNowSign.emit = false;
		buyNowSignPrice.forceRedrawImmediate();
		buyNowSign.renderer.enabled = false;
	}

	#endregion
}
