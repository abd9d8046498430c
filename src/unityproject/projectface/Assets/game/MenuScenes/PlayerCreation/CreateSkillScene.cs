/*
 * Shows one node of the shared temporary skill tree and lets the player spend or refund points on
 * it. Start wires the two buttons, and Initialize binds the tree and calls Refresh. Refresh reads
 * the skill code from skillSetup.skillToShow and redraws the icon, title, rank, points left,
 * button states and description. Each button handler changes the tree and then calls Refresh, so
 * the screen always mirrors the tree. Initialize must run before any click, because tempSkillTree
 * stays null until then.
 */
using System.Reflection;
using UnityEngine;
using AssemblyCSharp;
using AssemblyCSharp.Reference; // SkillCode

public class CreateSkillScene : MonoBehaviour {
	public ButtonBehaviour levelUpButton;
	public ButtonBehaviour levelDownButton;
	
	public TextBoxBehaviour titleText;
	public TextBoxBehaviour skillLevel;
	public TextBoxBehaviour skillDescreption;
	public TextBoxBehaviour skillProperties;
	public TextBoxBehaviour unUsedSkillPoints;
	public GameObject icon;
	
	/// <summary>
	/// Shared tree fetched in Initialize; all reads and level changes on this screen go through it.
	/// </summary>
	private TemporarySkillTree tempSkillTree;
	
	private int skillCode;


	void Start () {
		levelUpButton.clicked += new ButtonBehaviour.Clicked(levelUp);
		levelDownButton.clicked += new ButtonBehaviour.Clicked(levelDown);
	}
	
	public void Initialize() {
		tempSkillTree = TemporarySkillTree.getInstance();
		Refresh ();
	}
	
	public void Refresh() {
		skillCode 		= skillSetup.skillToShow;
		
		icon.GetComponent<MeshFilter>().mesh.uv = SkillIconLoader.getSkillMaterial(skillCode);

		// An unlearned skill (level 0) is described with its level-1 values so the description
		// still has numbers to show. For example, level 0 shows level 1 and level 3 shows level 3.
		// The rank text below still shows the real level.
		int skillLevelToView = tempSkillTree.getSkillLevel (skillCode) > 0 ? tempSkillTree.getSkillLevel (skillCode) : 1;

		SkillParameters skillParams 	= SkillCode.GetSkillParams(skillCode, skillLevelToView);
		// Concrete skill object whose public properties buildDescription reads by name.
		AssemblyCSharp.Game.SkillBase skillBase = SkillCode.Decode(skillCode, skillLevelToView);

		titleText.Text 		= skillParams.Name;
		
		// update text and clickability of the "level up" button
		if (tempSkillTree.canSkillLevelUp(skillCode)) {
			levelUpButton.Show();
			levelUpButton.button_enabled = true;
		} else {
			levelUpButton.Hide();
			levelUpButton.button_enabled = false;
		}

		// update text and clickability of the "level down" button
		if (tempSkillTree.canSkillLevelDown(skillCode)) {
			levelDownButton.Show();
			levelDownButton.button_enabled = true;
		} else {
			levelDownButton.Hide();
			levelDownButton.button_enabled = false;
		}
		
		// update text for number of unused skill points available in tree
		unUsedSkillPoints.Text = string.Format("Skill points left: {0}", tempSkillTree.UnUsedSkillPoints);
		
		// update text for skill level available for this node
		skillLevel.Text = string.Format("Rank: {0}/{1}", tempSkillTree.getSkillLevel(skillCode), skillParams.MaximumLevel);
		
		// update the "level up" and "level down" buttons
		if(tempSkillTree.getSkillLevel(skillCode)==0 && !tempSkillTree.canLearnSkillInTier(skillParams.Tier, skillCode)){
			// Overrides the earlier choices: if the skill is unlearned and its tier cannot take it
			// yet, neither button is offered.
			levelUpButton.Hide();
			levelUpButton.button_enabled = false;
			
			levelDownButton.Hide();
			levelDownButton.button_enabled = false;
		}
		
		skillProperties.Text = buildDescription(skillParams, skillBase);
	}
	
	/// <summary>
	/// Checks the tier with level-1 parameters first, then the tree's own level-up rule. A refused
	/// click still calls Refresh only when it passes the tier check.
	/// </summary>
	private void levelUp(ButtonBehaviour sender)
	{
		// Check if tier has enough points
		if(!tempSkillTree.canLearnSkillInTier(SkillCode.GetSkillParams(skillCode, 1).Tier, skillCode)){
			return;
		}
		
		if (tempSkillTree.canSkillLevelUp(skillCode)) {
			tempSkillTree.LevelUpSkill(skillCode);
		} 
		Refresh();
	}
	
	private void levelDown(ButtonBehaviour sender)
	{
		if (tempSkillTree.canSkillLevelDown(skillCode)) {
			tempSkillTree.LevelDownSkill(skillCode);
		}
		Refresh();
	}
	
	/// <summary>
	/// Fills format slot {i} of the description with the value of the skill property named by
	/// PropertiesInDescription[i]. Each name must match a public property on the concrete skill
	/// type, otherwise GetProperty returns null and the call throws.
	/// </summary>
	private string buildDescription(SkillParameters param, AssemblyCSharp.Game.SkillBase sb){

		object[] stuff = new object[param.PropertiesInDescription.Length];
		for(int i=0; i<param.PropertiesInDescription.Length; i++){
			stuff[i] = sb.GetType().GetProperty(param.PropertiesInDescription[i]).GetValue(sb, null);
		}
		
		return string.Format(param.Description, stuff);
	}
}
