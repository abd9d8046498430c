/*
 * Two skill slots on one shelf, filled in order: AddSkill puts the skill in the first empty slot,
 * sets that slot's type and returns it, or logs an error and returns null when both are taken.
 */
using UnityEngine;

using AssemblyCSharp.Game;

public class ShelfSkillSlots : MonoBehaviour {
	public GUISkillSlot slot1;
	public GUISkillSlot slot2;
	
	public bool IsFull {
		get {
			return slot1.Skill != null && slot2.Skill != null;
		}
	}
	
	public GUISkillSlot AddSkill(SkillBase skill, GUISkillSlot.SkillSlotType type) {
		GUISkillSlot createdSlot = null;
		
		if (IsFull) {
			Debug.LogError("Tried to add a skill to skillslot, but it was already full.");
			return createdSlot;
		}
		
		if (slot1.Skill == null) {
			slot1.Skill = skill;
			slot1.type = type;
			return slot1;
		}
		else if (slot2.Skill == null) {
			slot2.Skill = skill;
			slot2.type = type;
			return slot2;
		}
		return createdSlot;
	}
	
	/// <summary>
	/// Empties both slots and clears their charge text.
	/// </summary>
	public void Reset() {
		slot1.Reset(true);
		slot2.Reset(true);
	}
}
