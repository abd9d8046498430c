/*
 * Gates the proceed button on the skill count. If too few skills are chosen, the click is
 * suppressed and a message is printed. Otherwise the chosen list goes to the skirmish setup
 * singleton and the race start mode is set to menu.
 */
using AssemblyCSharp.DBObj;

using UnityEngine;

public class CheckSelectedSkills : MonoBehaviour {
	
	public buttonHandler proceedButton;
    public SelectedSkills selectedSkills;

    public int numberOfSkillsRequiredToProceed = 4;

	// Use this for initialization
	void Start () {
			
	}

    /// <summary>
    /// Example: with 4 required, 3 selected suppresses the click, while 4 or more lets it through
    /// and stores the list.
    /// </summary>
    private void validteSkillCount(buttonHandler sender)
    {
        if (numberOfSkillsRequiredToProceed > selectedSkills.NumberOfSkillsSelected)
        {
            sender.suppressClick();
            print(string.Format("Unable to prceed. {0} skills selected but {1} is required", selectedSkills.NumberOfSkillsSelected, numberOfSkillsRequiredToProceed));
        }
        else
        {
            MenuSkirmishRaceSetup.getMenuSkirmishRaceSetupInstance().SelectedSkills = selectedSkills.SelectedSkillsList;
            InitGame2.raceStartMode = RaceStartMode.FROM_MENU;
        }
    }
}
