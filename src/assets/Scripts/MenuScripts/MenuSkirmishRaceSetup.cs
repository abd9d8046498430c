/*
 * Holds the skirmish race choices (map, difficulty, player count and skills) and builds the row of
 * map buttons on the slider. CreateMapButtons clones the button prototype mapCount times, connects
 * each clone's tutorial events back here, selects map 1 and leaves tutorial mode. Clicking a
 * button sets MapID, which refreshes the buttons; the tutorial map hides the skill shelves and the
 * difficulty choice, and any other map shows them again. Refresh reads the difficulty radio group.
 * Other scripts reach this component by a static name captured in Start or by a cached instance.
 */
using AssemblyCSharp;
using DBObj = AssemblyCSharp.DBObj;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuSkirmishRaceSetup : MonoBehaviour
{
    // Public interface
    public int mapID;
    public mapSelect_button mapButtonPrototype;
    public slider mapSlider;

    private RaceDifficulty difficulity;
    private int numberOfPlayers;

    /// <summary>
    /// Set in Start; getInstance falls back to finding the RaceSettings object while this is null.
    /// </summary>
    private static MenuSkirmishRaceSetup previousInstance;
    /// <summary>
    /// The name used by getMenuSkirmishRaceSetupInstance; it stays null until Start runs.
    /// </summary>
    private static string gameObjectName = null;

    public float mapButtonDistance = 1.7f;
    public float mapGap = 0.3f;
    public Vector2 mapButtonScale = new Vector2(0.1457583f, 0.2732969f);
    public int mapCount = 3;
    public SkillShelves shelf;

    private IEnumerable<DBObj.Skills> selectedSkills = new LinkedList<DBObj.Skills>();
    private bool amIAtTutorialState = true;

    private Dictionary<int, mapSelect_button> maps = new Dictionary<int, mapSelect_button>();

    public IEnumerable<DBObj.Skills> SelectedSkills
    {
        get { return selectedSkills; }
        // The setter copies into the existing LinkedList and skips null skills, so later changes
        // to the passed sequence do not reach it; a null sequence throws in the foreach.
        set
        {
            ((LinkedList<DBObj.Skills>)this.selectedSkills).Clear();
            foreach (DBObj.Skills skill in value)
            {
                if (skill != null) ((LinkedList<DBObj.Skills>)this.selectedSkills).AddLast(skill);
            }
        }
    }

    public int MapID
    {
        get
        {
            return this.mapID;
        }
        set
        {
            this.mapID = value;
            // Setting MapID updates the button materials at once; the value must be a key in maps,
            // or the dictionary lookup in refreshMyMaps throws.
            this.refreshMyMaps(value);
        }
    }

    public RaceDifficulty Difficulity
    {
        get
        {
            return this.difficulity;
        }
    }

    public int NumberOfPlayers
    {
        get
        {
            return this.numberOfPlayers;
        }
    }

    void Start()
    {
        previousInstance = this;
        gameObjectName = this.name;
    }

    public void CreateMapButtons()
    {
        // Buttons from a previous call are destroyed and forgotten, so repeated calls do not stack
        // buttons; exceptions from Destroy are ignored.
        if (this.maps != null && this.maps.Count > 0)
        {
            foreach (int key in this.maps.Keys)
            {
                try
                {
                    UnityEngine.Object.Destroy(this.maps[key].gameObject);
                }
                catch (Exception)
                {
                }
            }
            this.maps.Clear();
        }

        // The slider is looked up by object name on each call, replacing any value set in the
        // inspector.
        this.mapSlider = GameObject.Find("MapSliderHitbox").GetComponent<slider>();


        for (int i = 0; i < mapCount; i++)
        {
            GameObject map = (GameObject)Instantiate(mapButtonPrototype.gameObject);
            mapSelect_button btn = map.GetComponent<mapSelect_button>();
            btn.mapId = i;
            btn.setMyMaterial(i);
            map.transform.parent = this.mapSlider.movableTransform;
            map.transform.localScale = new Vector3(mapButtonScale.x, 1, mapButtonScale.y);
            // Maps 2 and up are locked. Map 0 is the tutorial at x = mapGap, and map i sits at
            // i·mapButtonDistance + mapGap, e.g. map 2 at 2·1.7 + 0.3 = 3.7 with the default
            // values.
            if (i > 1)
            {
                btn.SetLocked(true);
            }
            if (i == 0)
            {
                btn.IAmTutorial = true;
                map.transform.localPosition = new Vector3(mapGap, 2.801975f, -0.009998286f);
            }
            else
            {
                map.transform.localPosition = new Vector3((i * mapButtonDistance) + mapGap, 2.801975f, -0.009998286f);
                btn.IAmTutorial = false;
            }
            // Every button reports its tutorial or non-tutorial clicks back to this setup.
            btn.TutorialCicked += new mapSelect_button.Clicked(this.TutorialSelected);
            btn.NotTutorialCicked += new mapSelect_button.Clicked(this.TutorialDeSelected);
            this.maps[i] = btn;
        }
        // Map 1 starts selected; this also runs refreshMyMaps, which needs mapCount to be at least
        // 2.
        this.MapID = 1;
        
        if (mapCount >= 5)
        {
            this.mapSlider.horizontalMovementEnabled = true;
            // Horizontal scrolling is enabled only from five maps up, with minimum X = maximum X −
            // 3.3 − 5·(mapCount − 5); e.g. 7 maps give maximum − 13.3.
            this.mapSlider.minimumPosition = new Vector2(this.mapSlider.maximumPosition.x - 3.3f - ((mapCount-5)*5), this.mapSlider.minimumPosition.y);
        }
        else
        {
            this.mapSlider.horizontalMovementEnabled = false;
        }
        // Leaves tutorial mode to match the selected map 1; this does nothing if the setup is
        // already out of tutorial mode.
        TutorialDeSelected();
    }

    void gatherRaceSettings(ButtonBehaviour sender)
    {
        GameObject difficulitySettingObject = GameObject.Find("DifficultyRadioButtonGroup");
        RadioButtonGroupBehaviour difficulityRadio = difficulitySettingObject.GetComponent<RadioButtonGroupBehaviour>();
        // The player count is always four. Radio index 0, 1 or 2 gives easy, medium or hard, and
        // any other index throws.
        this.numberOfPlayers = 4;
        switch (difficulityRadio.SelectedIndex)
        {
        case 0:
            this.difficulity = RaceDifficulty.EASY;
            break;
        case 1:
            this.difficulity = RaceDifficulty.MEDIUM;
            break;
        case 2:
            this.difficulity = RaceDifficulty.HARD;
            break;
        default:
            throw new Exception("Race difficulty not selected!");
        }
    }

    /// <summary>
    /// Finds the GameObject by the name stored in Start; if the find fails, the
    /// NullReferenceException is caught and null is returned.
    /// </summary>
    public static MenuSkirmishRaceSetup getMenuSkirmishRaceSetupInstance()
    {
        try
        {
            return GameObject.Find(gameObjectName).GetComponent<MenuSkirmishRaceSetup>();
        } catch (NullReferenceException)
        {
            return null;
        }
    }

    /// <summary>
    /// Caches the instance found on the RaceSettings object, unless Start has already set one.
    /// </summary>
    public static MenuSkirmishRaceSetup getInstance()
    {
        if (previousInstance == null)
        {
            previousInstance = GameObject.Find("RaceSettings").GetComponent<MenuSkirmishRaceSetup>();
        }
        return previousInstance;
    }

    internal void Refresh()
    {
        this.gatherRaceSettings(null);
    }

    private void refreshMyMaps(int selected)
    {
        // Unlocked, unselected buttons get their unselected material and the chosen button gets
        // its selected material; locked buttons are left as they are.
        foreach (mapSelect_button btn in this.maps.Values)
        {
            if (!btn.locked && btn.mapId != selected)
            {
                btn.DeSelect();
            }
        }
        this.maps[selected].Select();
    }

    /// <summary>
    /// Runs on every tutorial click, unlike TutorialDeSelected, which acts only when leaving
    /// tutorial state.
    /// </summary>
    private void TutorialSelected()
    {
        this.amIAtTutorialState = true;
        GameObject.Find("SnailSkills").GetComponent<SkillShelves>().HideShelfs();
        GameObject.Find("SelectedSkills").GetComponent<SelectedSkills>().tutorialMode();
        GameObject.Find("DifficultyRadioButtonGroup").GetComponent<RadioButtonGroupBehaviour>().Inactive();
    }
    private void TutorialDeSelected()
    {
        // The flag makes this run only on a change from tutorial to non-tutorial, so clicking
        // another field map does not reinitialize the selected skills.
        if (this.amIAtTutorialState)
        {
            this.amIAtTutorialState = false;
            GameObject.Find("SnailSkills").GetComponent<SkillShelves>().ShowShelfs();
            GameObject.Find("SelectedSkills").GetComponent<SelectedSkills>().Initialize();
            GameObject.Find("DifficultyRadioButtonGroup").GetComponent<RadioButtonGroupBehaviour>().Active();
        }
    }
}
