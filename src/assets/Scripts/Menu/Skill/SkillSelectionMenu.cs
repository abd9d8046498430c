using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;
using UnityEngine;

///<class>SkillSelectionMenu</class>
public class SkillSelectionMenu : MonoBehaviour
{
    [System.Serializable]
    public class BannerLayout
    {
        public float bannerSliderMinY;
        /// <summary>
        /// Not serialized, so it is never read from the inspector; Start fills it from the pool
        /// slider at runtime.
        /// </summary>
        [System.NonSerialized]
        public float initSliderMinY;
    }

    /// <summary>
    /// The instance is taken when the menu is constructed; load() is called again in Initialize and
    /// Refresh, before coin counts are shown or checked.
    /// </summary>
    private AssemblyCSharp.DBObj.CoinsDB myCoinDB = AssemblyCSharp.DBObj.CoinsDB.getInstance();
    private string initialText = "The 'Selected' grid contains the available skills for your next race. Try to drag and drop a skill from the left side to the 'Selected' grid!";

    public BannerLayout bannerLayout = new BannerLayout();

    // controls
    public BaseThreeStateButton backButton;
    public BaseThreeStateButton confirmButton;
    public BaseThreeStateButton UpgradeButton;
    public BaseThreeStateButton tunningButton;

    // containers
    public GUISelectedSkillContainer selectedContainer;
    public GUISkillPool skillPool;

    // Camera
    public Camera skillSelectionMenuCamera;

    public DialogWindow dialog;

    // handlers
    private MenuHandler handler; 

    // information holders
    public SkillDescription currentSkillDesc;

    private GUISkillSlot prevSelectedSlot;
    private GUISkillSlot selectedSlot;
    private GUISkillSlot SelectedSlot
    {
        get
        {
            return selectedSlot;
        }
        set
        {
            selectedSlot = value;
        }
    }
    /// <summary>
    /// -1 means no upgrade is pending. UpgradeButtonclicked stores a code here, and Refresh
    /// reselects that skill's pool slot once and then resets it.
    /// </summary>
    private int upgradedSkillCode = -1;
    private float priceToPay;
    /// <summary>
    /// Shared across instances. Initialize sets it to true until the tutorial is completed.
    /// </summary>
    public static bool isScreenLocked = false;
    /// <summary>
    /// When true, the next SelectedSkillChanged call returns early and clears the flag. See the
    /// overload that resets it.
    /// </summary>
    private bool isHighlightingInProgress = false;

    void Start()
    {
        handler = MenuHandler.GetInstance();
        handler.CheckInScene(handler.skillSelectionMenuSceneId, gameObject);

        handler.skillSelectionMenu = this;
        handler.skillSelectionMenuCamera = skillSelectionMenuCamera;
        // The camera starts off. It is handed to MenuHandler above, and this class never enables
        // it.
        skillSelectionMenuCamera.enabled = false;

        backButton.clicked += OnBackButtonClicked; //back button
        confirmButton.clicked += ConfirmButtonclicked; //confirm button
        UpgradeButton.clicked += UpgradeButtonclicked; //upgrade button
        // All dialogs on this screen share the left button. Its tagInfo tells
        // DialogleftButtonclicked whether the closing dialog is the screen-lock one.
        dialog.leftButton.clicked += DialogleftButtonclicked;

        // Keeps the pool slider's starting minimum Y as a baseline for bannerLayout.
        this.bannerLayout.initSliderMinY = this.skillPool.skillSlider.minimumPosition.y;
    }

    public void Initialize()
    {
        selectedContainer.Init();

        skillPool.Init();

        Activate();

        currentSkillDesc.setDescriptionInitial(initialText);
        currentSkillDesc.chargeX3.gameObject.active = false;

        myCoinDB.load();

        SkillSelectionMenu.isScreenLocked = !TournamentControl.getInstance().IsTutorialCompleted;
    }

    public void Activate()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("lastScreen", MenuHandler.Instance.GetLevelNameByLevelNumber(MenuHandler.GetInstance().LastLoadedScene));
        FlurryManager.LogEvent("skills_screen", parameters);

        MenuHandler.Instance.footerProto.Refresh();
    }

    public GUISkillSlot MoveSkillFromSelectedToPool(SkillBase skill)
    {
        GUISkillSlot gsSlot = null;
        if(selectedContainer.TryRemoveSkill(skill))
        {
            gsSlot = skillPool.AddSkillToPool(skill, true);
            // The flag is set only after this call, so this call runs normally. The next selection
            // change, for example from the drop, is then skipped once.
            SelectedSkillChanged(gsSlot);
            this.isHighlightingInProgress = true;
        }
        else
        {
            Debug.Log("Tried to remove skill " + skill.SkillCode + " from selected, but could not.");
        }
        return gsSlot;
    }

    public void ActivateSlider(bool activate)
    {
        skillPool.skillSlider.CanMove = activate;

        // Also clears mousePressed, so no press carries over across the toggle.
        skillPool.skillSlider.mousePressed = false;
    }

    public void Refresh()
    {
        skillPool.RefreshBuy();

        myCoinDB.load();

        MenuHandler.Instance.footerProto.Refresh();

        // After a purchase, reselect the bought skill so its description shows the new level. The
        // code is cleared whether or not a slot is found.
        if (upgradedSkillCode != -1)
        {
            GUISkillSlot guiSkillSlot = skillPool.GetSkillSlotBySkill(upgradedSkillCode);

            if (guiSkillSlot != null)
            {
                SelectedSkillChanged(guiSkillSlot);
            }

            upgradedSkillCode = -1;
        }

        // if there are skills added from trough reward, the selection container should be updated
        selectedContainer.Refresh();
    }

    void Confirm()
    {
        // save the selected skills
        selectedContainer.SaveCurrentSkills();

        // reset the new skills db
        NewSkillsDB.Clear();
    }

    public void ShowLevelLockedDialog()
    {
        ActivateSlider(false);
        // Tags this dialog so that closing it with OK re-enables the slider in
        // DialogleftButtonclicked.
        dialog.leftButton.tagInfo = "ScreenLock";
        dialog.ShowDialog("You need to complete the first race before modifying your skill setup.", DialogWindow.DialogButtons.OK);
    }

    private void ConfirmButtonclicked(BaseThreeStateButton button)
    {
        // At least one skill must stay selected before leaving. The Back and tuning handlers make
        // the same check.
        if (selectedContainer.SkillCount < 1)
        {
            // An empty tag means closing this dialog leaves the slider as it is.
            dialog.leftButton.tagInfo = string.Empty;
            dialog.ShowDialog("Please select at least one skill!", DialogWindow.DialogButtons.OK);
        }
        else
        {
            Confirm();

            MenuHandler handler = MenuHandler.GetInstance();
            // Coming from the results screen leads to the tournament menu. Otherwise navigate
            // back, with the coin store passed as an exception.
            if (handler.navigationManager.GetPreviousScreenId() == handler.resultScreenSceneId)
            {
                handler.LoadScene(handler.tournamentMenuSceneId);
            }
            else
            {
                handler.NavigateBackWithExceptions((new List<int>() { handler.coinStoreMenuSceneId }));
            }

            // save the selected skills
            selectedContainer.SaveCurrentSkills();
        }
    }

    void OnBackButtonClicked(BaseThreeStateButton btn)
    {
        if (selectedContainer.SkillCount < 1)
        {
            dialog.leftButton.tagInfo = string.Empty;
            dialog.ShowDialog("Please select at least one skill!", DialogWindow.DialogButtons.OK);
        }
        else
        {
            MenuHandler menuHandler = MenuHandler.GetInstance();

            // Back clears NewSkillsDB but does not call SaveCurrentSkills.
            NewSkillsDB.Clear();

            menuHandler.NavigateBack();
        }
    }

    private void TunningButtonclicked(BaseThreeStateButton button)
    {
        if (selectedContainer.SkillCount < 1)
        {
            dialog.leftButton.tagInfo = string.Empty;
            dialog.ShowDialog("Please select at least one skill!", DialogWindow.DialogButtons.OK);
        }
        else
        {
            // clean the NewSkillsDB
            NewSkillsDB.Clear();

            MenuHandler menuHandler = MenuHandler.GetInstance();

            // save the selected skills
            selectedContainer.SaveCurrentSkills();

            // set the return parameters
            menuHandler.doneSceneId = menuHandler.mainSceneId;
            menuHandler.isTuning = true;

            menuHandler.LoadScene(menuHandler.customizeMenuSceneId);
        }
    }

    /// <summary>
    /// For a non-chargeable skill (SkillCharge -1), this buys the next level, or the first level if
    /// the snail does not own the skill. For a chargeable skill, it buys charges at the current
    /// level's price. When coins are short, the selection is saved first, then the coin store or a
    /// dialog is shown.
    /// </summary>
    private void UpgradeButtonclicked(BaseThreeStateButton button)
    {
        MenuHandler menuHander = MenuHandler.GetInstance(); // the menu handler
        int currentSkillcode = currentSkillDesc.MySkillCode;
        int currentLevel = currentSkillDesc.MySkillLevel;
        SkillParameters currentparams = SkillCode.GetSkillParams(currentSkillcode, currentLevel);
        SkillParameters newparams = SkillCode.GetSkillParams(currentSkillcode, currentLevel + 1);

        SkillBase skill = SkillCode.Decode(currentSkillDesc.MySkillCode, currentSkillDesc.MySkillLevel);

        // Retain info of upgraded skill
        upgradedSkillCode = currentSkillcode;

        if (skill.SkillCharge == -1)
        {
            if (currentSkillDesc.MySkillCode != 0) // decs: not purchasable if the skill code equals 0 (level 0 skill)
            {
                // Example: with MaximumLevel 3, level 2 can go to 3; at level 3 the click does
                // nothing.
                if (currentLevel + 1 <= currentparams.MaximumLevel) // desc: max level constraint 
                {
                    // If the skill is already unlocked and the user wants to upgrade it
                    if (AssemblyCSharp.DBObj.Skills.loadAllSnailSkills(MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name).Where(s => s.SkillCode == currentSkillcode).Count() >= 1)
                    {
                        // If the user doesn't have enough money to upgrade the skill (Eyecandy conflict checking)
                        if (myCoinDB.CoinCount < newparams.LevelPrice)
                        {
                            // Confirm saves the current selection before the screen may be left
                            // for the store.
                            Confirm();

                            if (PluginManager.activePlugins.inAppPurchasing)
                            {
                                // load the store menu
                                menuHander.LoadScene(menuHander.coinStoreMenuSceneId);
                            }
                            else
                            {
                                dialog.ShowDialog("You don't have enough Eye Candies!", DialogWindow.DialogButtons.OK);
                            }
                        }
                        else // the user has enough eye candies -> upgrade the skill
                        {
                            // BuySelectedSkill checks priceToPay against the coin count again
                            // before paying.
                            priceToPay = newparams.LevelPrice;
                            BuySelectedSkill();
                        }
                    }
                    else // if the skill is not unlocked yet -> the user needs to buy the skill
                    {
                        // If the user doesn't have enough money to buy the skill (Eyecandy conflict checking)
                        if (myCoinDB.CoinCount < newparams.LevelPrice)
                        {
                            // This branch opens the coin store without checking
                            // PluginManager.activePlugins.inAppPurchasing.
                            Confirm();
                            menuHander.LoadScene(menuHander.coinStoreMenuSceneId);
                        }
                        else // the user has enough eye candies -> buy the skill
                        {
                            priceToPay = newparams.LevelPrice;
                            BuySelectedSkill();
                        }
                    }
                }
            }
        }
        else
        {
            if (currentSkillDesc.MySkillCode != 0)
            {
                // If the user doesn't have enough money to upgrade the skill (Eyecandy conflict checking)
                if (myCoinDB.CoinCount < currentparams.LevelPrice)
                {
                    Confirm();

                    if (PluginManager.activePlugins.inAppPurchasing)
                    {
                        // load the store menu
                        menuHander.LoadScene(menuHander.coinStoreMenuSceneId);
                    }
                    else
                    {
                        dialog.ShowDialog("You don't have enough Eye Candies!", DialogWindow.DialogButtons.OK);
                    }
                    
                }
                else // the user has enough eye candies -> buy the charges
                {
                    priceToPay = currentparams.LevelPrice;
                    BuySelectedSkill();
                }
            }
        }
    }

    void DialogleftButtonclicked(BaseThreeStateButton button)
    {
        if (button.tagInfo == "ScreenLock")
        {
            button.tagInfo = string.Empty;
            ActivateSlider(true);
        }
    }

    void BuySelectedSkill()
    {
        int currentSkillcode = currentSkillDesc.MySkillCode;
        int currentLevel = currentSkillDesc.MySkillLevel;
        SkillParameters currentparams = SkillCode.GetSkillParams(currentSkillcode, currentLevel);
        SkillParameters newparams = SkillCode.GetSkillParams(currentSkillcode, currentLevel + 1);
        SkillBase skill = SkillCode.Decode(currentSkillDesc.MySkillCode, currentSkillDesc.MySkillLevel);

        var skillsList = AssemblyCSharp.DBObj.Skills.loadAllSnailSkills(MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name);

        // If the price is negative or coins are short, nothing is bought and Refresh is not
        // called.
        if (priceToPay >= 0f && myCoinDB.CoinCount >= priceToPay)
        {
            if (skill.SkillCharge == -1) // the skill is not chargeable
            {
                // Non-chargeable: pays the next level's price, the same value priceToPay was set
                // to. Coins are saved before the skill record is written.
                myCoinDB.CoinCount -= newparams.LevelPrice;
                myCoinDB.save();

                // if the skill is already unlocked -> just upgrade its level
                if (skillsList.Where(s => s.SkillCode == currentSkillcode).Count() >= 1)
                {
                    foreach (var snailskill in skillsList)
                    {
                        if (snailskill.SkillCode == currentSkillcode)
                        {
                            // Only the first record with this code is raised; the loop then stops.
                            snailskill.SkillLevel++;
                            snailskill.save(true);

                            // update the description string
                            currentSkillDesc.setSkillDesc(snailskill.SkillCode, snailskill.SkillLevel);

                            Dictionary<string, string> parameters = new Dictionary<string, string>();
                            // The analytics name comes from level 1 parameters, so it does not
                            // depend on the new level.
                            parameters.Add("upgradedSkill", SkillCode.GetSkillParams(snailskill.SkillCode, 1).Name);
                            FlurryManager.LogEvent("skill_upgraded", parameters);

                            break;
                        }
                    }
                }
                    // if the skill is not unlocked -> unlock it
                else
                {
                    // A new record is stored at currentLevel + 1, with the skill's starting
                    // charge. Example: from a level-0 description it is saved at level 1.
                    AssemblyCSharp.DBObj.Skills newSkill = new AssemblyCSharp.DBObj.Skills(MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name, currentSkillcode, currentLevel + 1, skill.SkillCharge);
                    newSkill.save(false); //save the skill without updating the snail's skillcode

                    // update the description string
                    currentSkillDesc.setSkillDesc(newSkill.SkillCode, newSkill.SkillLevel);
                }
            }
            else // the skill is chargeable
            {
                // Chargeable: pays the current level's price, the same value priceToPay was set
                // to.
                myCoinDB.CoinCount -= currentparams.LevelPrice;
                myCoinDB.save();

                // if the skill is already unlocked -> just add the new charge amount to it
                if (skillsList.Where(s => s.SkillCode == currentSkillcode).Count() >= 1)
                {
                    foreach (var snailskill in skillsList)
                    {
                        if (snailskill.SkillCode == currentSkillcode)
                        {
                            // Example: with LevelMeasure 5 and 2 charges left, the record ends
                            // with 7.
                            snailskill.SkillCharge += currentparams.LevelMeasure;
                            snailskill.save(true);

                            // update the description string
                            currentSkillDesc.setSkillDesc(snailskill.SkillCode, snailskill.SkillLevel);

                            break;
                        }
                    }
                }
                    // if the skill is not unlocked -> unlock it
                else
                {
                    AssemblyCSharp.DBObj.Skills newSkill = new AssemblyCSharp.DBObj.Skills(MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name, currentSkillcode, currentLevel + 1, skill.SkillCharge);
                    newSkill.save(false); //save the skill without updating the snail's skillcode

                    // update the description string
                    currentSkillDesc.setSkillDesc(newSkill.SkillCode, newSkill.SkillLevel);
                }
                // Logged for both owned and newly unlocked chargeable skills. Non-chargeable
                // unlocks are not logged.
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("purchasedSkill", SkillCode.GetSkillParams(currentSkillcode, 1).Name);
                parameters.Add("charge", skill.SkillCharge.ToString());
                FlurryManager.LogEvent("skill_purchased", parameters);
            }
            // Refresh reloads coins and reselects the upgraded skill through upgradedSkillCode.
            Refresh();
        }
    }

#region Selected Skill management

    //////////////////////////////////
    // Selected Skill management /////
    //////////////////////////////////

    public void SelectedSkillChanged(GUISkillSlot slot, bool resetHighlighting)
    {
        // Scenario: In some cases two highlightings can happen at once.
        //  - The user can drag a skill from the available shelf to the selected one
        //  - When the skill is in the right position a second highlighting can occur from the new slot in the selected container which will
        //    bring into view a skill shelf with overlapping skills. We don't want multiple highlights on shelves
        this.isHighlightingInProgress = false;

        this.SelectedSkillChanged(slot);
    }

    /// <summary>
    /// Marks the matching pool slot as active and moves the highlight from the previous slot. It
    /// then shows the description at the snail's owned level, or at the slot's own level when the
    /// skill is not owned.
    /// </summary>
    public void SelectedSkillChanged(GUISkillSlot slot)
    {
        // One-shot skip: the flag is consumed and nothing else changes.
        if (this.isHighlightingInProgress)
        {
            this.isHighlightingInProgress = false;
            return;
        }

        if (slot == null || slot.Skill == null)
            return;

        bool foundSkillInSelectionPool = false;

        selectedContainer.ActiveSkillCode = slot.Skill.SkillCode;
        // if an item is selected, display it on the appropriate container

        foreach (ShelfSkillSlots shelve in skillPool.allShelves)
        {
            // if the selected skill is in the selection pool, set it as selected
            if (shelve.slot1 != null && shelve.slot1.Skill != null && shelve.slot1.Skill.SkillCode == slot.Skill.SkillCode)
            {
                skillPool.activeItem = shelve.slot1.gameObject;
                foundSkillInSelectionPool = true;
            }

            if (shelve.slot2 != null && shelve.slot2.Skill != null && shelve.slot2.Skill.SkillCode == slot.Skill.SkillCode)
            {
                skillPool.activeItem = shelve.slot2.gameObject;
                foundSkillInSelectionPool = true;
            }
        }

        // if the skill is not in the selection pool, than set all skills as not selected
        if (!foundSkillInSelectionPool)
        {
            skillPool.activeItem = null;
        }

        // change the background if a new slot is selected
        if (prevSelectedSlot == null || prevSelectedSlot != slot) // if a new slot is selected
        {
            // deselect the previous slot, if any
            if (prevSelectedSlot != null)
            {
                prevSelectedSlot.IsSelected = false;
            }

            // select the new slot, if it's not empty
            if (slot.Skill != null)
            {
                // make the new slot to be the currently selected one
                slot.IsSelected = true;

                // save the currently selected slot
                SelectedSlot = slot;
            }

            // save the previously selected slot.
            prevSelectedSlot = slot;
        }
        else if (!prevSelectedSlot.IsSelected) // if the slot is the previously selected one, but it got unselected, recover it
        {
            prevSelectedSlot.IsSelected = true;

            // save the currently selected slot
            SelectedSlot = prevSelectedSlot;
        }

        // If several snail records share the code, the last one sets the description.
        if (AssemblyCSharp.DBObj.Skills.loadAllSnailSkills(MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name)
                                .Where(s => s.SkillCode == slot.Skill.SkillCode)
                                .Count() > 0)
        {

            List<AssemblyCSharp.DBObj.Skills> snailskills = AssemblyCSharp.DBObj.Skills.loadAllSnailSkills(MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name);

            foreach (var snailskill in snailskills)
            {
                if (snailskill.SkillCode == slot.Skill.SkillCode)
                {
                    currentSkillDesc.setSkillDesc(snailskill.SkillCode, snailskill.SkillLevel);
                }
            }
        }
        else // set the description of the skill level 0
        {
            currentSkillDesc.setSkillDesc(slot.Skill.SkillCode, slot.Skill.Level);
        }
    }

#endregion
}
