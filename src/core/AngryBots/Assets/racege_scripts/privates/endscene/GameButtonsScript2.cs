/*
 * Drives the race's skill buttons for the owner's in-game player. Until the race settings name
 * that player, each Update retries bindButtons. Binding labels each button with a skill code, sets
 * its icon UVs and hooks it to skillButtonClicked. After that, every Update copies each skill's
 * cooldown state onto its button. A click fires the button's skill at the field that chooseTarget
 * picks.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

public class GameButtonsScript2 : MonoBehaviour
{
	public List<RaceSkillButton> skillButtons;

	private Player player;
	private Dictionary<string, int> skillCodeByButtonName = new Dictionary<string, int>();

	void Update()
	{
		if (player == null && !bindButtons())
		{
			return;
		}
		foreach (RaceSkillButton button in skillButtons)
		{
			int skillCode;
			if (skillCodeByButtonName.TryGetValue(button.myName, out skillCode))
			{
				button.OnCoolDown = player.SkillStates.IsSkillOnCoolDown(skillCode);
			}
		}
	}

	void OnDestroy()
	{
		foreach (RaceSkillButton button in skillButtons)
		{
			if (button != null)
			{
				button.mouseRaceUp -= skillButtonClicked;
			}
		}
	}

	private bool bindButtons()
	{
		RaceSettings raceSettings = RaceSettings.getRaceSettingsInstance();
		if (raceSettings == null || raceSettings.Owner == null || raceSettings.Owner.IngamePlayer == null)
		{
			return false;
		}
		player = raceSettings.Owner.IngamePlayer;
		int i = 0;
		foreach (SkillBase skill in player.DefaultAttributes.SkillList.Values)
		{
			if (i >= skillButtons.Count)
			{
				break;
			}
			RaceSkillButton button = skillButtons[i++];
			button.myName = skill.SkillCode.ToString();
			button.isEnabled = true;
			button.mouseRaceUp += skillButtonClicked;
			skillCodeByButtonName[button.myName] = skill.SkillCode;
			MeshFilter icon = button.GetComponent<MeshFilter>();
			if (icon != null)
			{
				icon.mesh.uv = SkillIconLoader.getSkillMaterial(skill.SkillCode);
			}
		}
		for (; i < skillButtons.Count; i++)
		{
			skillButtons[i].isEnabled = false;
		}
		return true;
	}

	private void skillButtonClicked(string name)
	{
		int skillCode;
		if (player != null && skillCodeByButtonName.TryGetValue(name, out skillCode))
		{
			player.Fire(skillCode, chooseTarget());
		}
	}

	// the nearest snail ahead still racing, else the nearest one behind
	private int chooseTarget()
	{
		Map map = Map.getGlobalReference();
		// Field id 0 is returned when there is no map, or when no other snail is still racing.
		int target = 0;
		if (map == null)
		{
			return target;
		}
		int myRank = player.GetRacePosition();
		int best = int.MaxValue;
		foreach (Field field in map.GetFieldList())
		{
			if (field.MyPlayer.Id == player.Id || field.MyPlayer.FinishedTheRace)
			{
				continue;
			}
			int rank = field.MyPlayer.GetRacePosition();
			// Every snail ahead scores below every snail behind. For example, if this snail is 3rd
			// of 4, the 1st scores 2, the 2nd scores 1 and the 4th scores 4-3+4=5.
			int order = rank < myRank ? myRank - rank : rank - myRank + map.GetFieldList().Count;
			if (order < best)
			{
				best = order;
				target = field.FieldId;
			}
		}
		return target;
	}
}
