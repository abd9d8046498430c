using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

/// <summary>
/// The "Selected" skill slots of the skill selection screen: the skills the snail takes into the next race,
/// loaded from and saved to <see cref="CurrentSkills"/>.
/// </summary>
public class GUISelectedSkillContainer : MonoBehaviour
{
	public List<GUISkillSlot> skillSlots = new List<GUISkillSlot>();

	private static GUISelectedSkillContainer instance;

	/// <summary>The container of the skill selection screen.</summary>
	public static GUISelectedSkillContainer Instance
	{
		get { return instance; }
	}

	/// <summary>The number of filled slots.</summary>
	public int SkillCount
	{
		get
		{
			int count = 0;
			foreach (GUISkillSlot slot in skillSlots)
			{
				if (slot.Skill != null)
					count++;
			}
			return count;
		}
	}

	/// <summary>Highlights the slot holding the skill with this code (none when no slot holds it).</summary>
	public int ActiveSkillCode
	{
		set
		{
			foreach (GUISkillSlot slot in skillSlots)
			{
				slot.IsSelected = slot.Skill != null && slot.Skill.SkillCode == value;
			}
		}
	}

	void Awake()
	{
		instance = this;
		foreach (GUISkillSlot slot in skillSlots)
		{
			slot.type = GUISkillSlot.SkillSlotType.Selected;
		}
	}

	/// <summary>Fills the slots with the current snail's selected skills, the rest empty.</summary>
	public void Init()
	{
		string snailName = MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name;
		List<Skills> current = CurrentSkills.load(snailName);
		for (int i = 0; i < skillSlots.Count; i++)
		{
			skillSlots[i].Reset(true);
			if (i < current.Count)
			{
				skillSlots[i].Skill = SkillCode.Decode(current[i].SkillCode, current[i].SkillLevel);
				skillSlots[i].IsVisible = true;
			}
		}
	}

	/// <summary>Puts the skill into the first empty slot; null when every slot is full.</summary>
	public GUISkillSlot AddSkill(SkillBase skill)
	{
		foreach (GUISkillSlot slot in skillSlots)
		{
			if (slot.Skill == null)
			{
				slot.Reset(false);
				slot.Skill = skill;
				slot.IsVisible = true;
				return slot;
			}
		}
		return null;
	}

	/// <summary>Empties the slot holding the skill; false when no slot holds it.</summary>
	public bool TryRemoveSkill(SkillBase skill)
	{
		GUISkillSlot slot = GUISkillSlot.FindSkillSlotBySkill(skillSlots, skill);
		if (slot == null)
			return false;
		slot.Reset(true);
		return true;
	}

	/// <summary>Shows the filled slots with their skills' present level and charge (a skill may have been bought or upgraded).</summary>
	public void Refresh()
	{
		string snailName = MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name;
		List<Skills> owned = Skills.loadAllSnailSkills(snailName);
		foreach (GUISkillSlot slot in skillSlots)
		{
			if (slot.Skill == null)
				continue;
			foreach (Skills s in owned)
			{
				if (s.SkillCode == slot.Skill.SkillCode)
				{
					slot.Skill = SkillCode.Decode(s.SkillCode, s.SkillLevel);
					break;
				}
			}
			slot.IsVisible = true;
		}
	}

	/// <summary>Saves the skills in the slots as the snail's current skills.</summary>
	public void SaveCurrentSkills()
	{
		List<int> codes = new List<int>();
		foreach (GUISkillSlot slot in skillSlots)
		{
			if (slot.Skill != null)
				codes.Add(slot.Skill.SkillCode);
		}
		new CurrentSkills(MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name, codes).save();
	}

	/// <summary>Lets the slots' skills be dragged and clicked, or not.</summary>
	public void SetActivityOfSkillMovements(bool active)
	{
		foreach (GUISkillSlot slot in skillSlots)
		{
			slot.allowDrag = active && slot.Skill != null;
			slot.clickable = active;
		}
	}
}
