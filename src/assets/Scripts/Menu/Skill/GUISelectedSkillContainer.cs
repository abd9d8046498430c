/*
 * Manages a fixed list of skill slots showing the skills chosen for the menu player's current
 * snail. Awake publishes the component as a static instance and marks every slot as a
 * selected-skill slot. Init fills slots in order from the saved current skills, and AddSkill and
 * TryRemoveSkill change them. Refresh reloads each shown skill's level from the snail's owned
 * skills, and SaveCurrentSkills writes the codes of the filled slots back under the snail's name.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

public class GUISelectedSkillContainer : MonoBehaviour
{
    public List<GUISkillSlot> skillSlots = new List<GUISkillSlot>();

    /// <summary>
    /// Set only in Awake, so Instance is null before then and holds the most recently awoken
    /// container when there are several.
    /// </summary>
    private static GUISelectedSkillContainer instance;

    public static GUISelectedSkillContainer Instance
    {
        get { return instance; }
    }

    public int SkillCount
    {
        get
        {
            int count = 0;
            foreach (GUISkillSlot slot in skillSlots)
            {
                // Counts filled slots only. Empty slots can sit between filled ones after
                // TryRemoveSkill, so this is not the index of the first empty slot.
                if (slot.Skill != null)
                    count++;
            }
            return count;
        }
    }

    public int ActiveSkillCode
    {
        set
        {
            foreach (GUISkillSlot slot in skillSlots)
            {
                // Selects every slot whose skill has the given code and deselects all others. A
                // code that no slot holds clears the selection.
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

    public void Init()
    {
        string snailName = MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name;
        List<Skills> current = CurrentSkills.load(snailName);
        // Every slot is reset first. Saved skills beyond the number of slots are not shown, and
        // slots beyond the saved count stay reset.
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

    public GUISkillSlot AddSkill(SkillBase skill)
    {
        foreach (GUISkillSlot slot in skillSlots)
        {
            // Fills the first empty slot. When every slot is taken it returns null, so callers
            // must check the result.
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

    public bool TryRemoveSkill(SkillBase skill)
    {
        GUISkillSlot slot = GUISkillSlot.FindSkillSlotBySkill(skillSlots, skill);
        // When no slot holds the skill, this returns false and leaves the slots unchanged.
        if (slot == null)
            return false;
        slot.Reset(true);
        return true;
    }

    // a slot's skill may have been upgraded since
    public void Refresh()
    {
        string snailName = MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name;
        List<Skills> owned = Skills.loadAllSnailSkills(snailName);
        foreach (GUISkillSlot slot in skillSlots)
        {
            if (slot.Skill == null)
                continue;
            // A slot whose code is not among the owned skills keeps its old skill object but is
            // still made visible.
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

    public void SaveCurrentSkills()
    {
        List<int> codes = new List<int>();
        foreach (GUISkillSlot slot in skillSlots)
        {
            // Empty slots are skipped, so gaps close up. Example: slots holding A, empty, B save
            // as A, B, and Init later shows them in the first two slots.
            if (slot.Skill != null)
                codes.Add(slot.Skill.SkillCode);
        }
        new CurrentSkills(MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name, codes).save();
    }

    public void SetActivityOfSkillMovements(bool active)
    {
        foreach (GUISkillSlot slot in skillSlots)
        {
            // Dragging needs both the flag and a skill in the slot, while clicking follows the
            // flag alone.
            slot.allowDrag = active && slot.Skill != null;
            slot.clickable = active;
        }
    }
}
