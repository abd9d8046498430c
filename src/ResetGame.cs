/*
 * Wipes saved progress after the player confirms a dialog. Clicking the reset button opens a
 * ConfirmWindow under the options menu, and only a positive answer runs reset. That clears the
 * stored tables, unloads and then preloads the tournament and race menu scenes, drops cached font
 * mesh builders and clears the new-skills store.
 */
using UnityEngine;
using System;
using AssemblyCSharp.DBObj;

public class ResetGame : MonoBehaviour {
    public BaseTwoStateButton	resetButton;
    public GameObject optionsMenu;
    // Use this for initialization
    void Start () {
        // A missing button fails at scene start instead of leaving the reset unreachable.
        if(resetButton == null)
        {
            throw new Exception("You have to provide a reset button to make this script work");
        }
        this.resetButton.clicked+=this.confirm;
    }

    private void reset(ConfirmWindow sender, bool result)
    {
        // A false result, such as the player declining, leaves all data untouched.
        if (result)
        {
            AssemblyCSharp.DBObj.Achievements.resetAchievements();
            AssemblyCSharp.DBObj.Attributes.resetAttributes();
            AssemblyCSharp.DBObj.Skills.resetSkills();
            AssemblyCSharp.DBObj.Snails.resetSnails();
            AssemblyCSharp.DBObj.Statistics.resetStatistics();
            AssemblyCSharp.DBObj.Skills.resetSkills();
            AssemblyCSharp.DBObj.CurrentSkills.resetSkills();
            AssemblyCSharp.DBObj.RacesDB.getInstance().Reset();
            
            var menu = MenuHandler.GetInstance();
            // The tournament and race menu scenes are unloaded here and preloaded again below,
            // after the font caches have been cleared.
            menu.UnloadScenes(new int[] { 
                    menu.tournamentMenuSceneId,
                    menu.raceMenuSceneId
                });
            menu.tournamentMenu.isInitialized = false;
            RacesDB.getInstance().DontClearTournamentsContainerOnLoad = false;

            //-- Delete meshbuilders
            TFontRepository.getInstance().DeleteMeshBuilders(
                "card", "Card", "Footer"
            );
            TFontRepository.getInstance().ClearInstance();

            var loadScreen = menu.PreloadScenes(
                new int[]{
                    menu.tournamentMenuSceneId,
                    menu.raceMenuSceneId
                },
                0,
                false
            );

            // The menu handler hides the load screen once the preload reports success.
            loadScreen.LoadSuccessFunction += menu.DeactivateLoadScreen;

            AssemblyCSharp.DBObj.NewSkillsDB.Clear();
        }
    }
    private void confirm(BaseTwoStateButton sender)
    {
        var dialogWindow = new ConfirmWindow(string.Empty);
        dialogWindow.Parent = optionsMenu;
        dialogWindow.OffsetToGlobalPosition = new Vector3(0, 0, -0.4f);
        dialogWindow.OnButtonClick+=this.reset;
        dialogWindow.showConfirmDialog();
    }
}
