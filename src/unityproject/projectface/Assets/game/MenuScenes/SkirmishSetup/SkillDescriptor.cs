/*
 * Attaches one Skills record to a shelf button. Storing the record sets the button's icon UVs,
 * then writes a "level/max" rank label, drawn in green when the skill is at its maximum level and
 * in white otherwise.
 */
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Reference;

using UnityEngine;

public class SkillDescriptor : MonoBehaviour {
	
	private Skills skill;
	
	public Skills getSkill() {
		return skill;
	}
	
	public void setSkill(Skills skill) {
		this.skill = skill;
		gameObject.GetComponent<MeshFilter>().mesh.uv = SkillIconLoader.getSkillMaterial(skill.SkillCode);
		setSkillLevelIndicator();
	}

	private void setSkillLevelIndicator() {
        // Builds a new temporary tree from the current snail on each call instead of reading the
        // shared instance, so the rank comes from the snail's own stored levels.
        TemporarySkillTree tempSkillStore = TemporarySkillTree.createNewInstance(MenuPlayer.getMenuPlayerInstance().CurrentSnail);
        SkillParameters p = SkillCode.GetSkillParams(skill.SkillCode, 1);
        
        // Needs children named exactly "levelIndicator" and "rankText"; FindChild returns null
        // otherwise.
        TextBoxBehaviour text = transform.FindChild("levelIndicator").FindChild("rankText").GetComponent<TextBoxBehaviour>();
        
        if (tempSkillStore.isSkillAtMaximumLevel(skill.SkillCode)) {
			text.font = CharacterDescriptorDB.FontType.green;	
		} else {
			text.font = CharacterDescriptorDB.FontType.white2;
		}

		text.size = 0.8f;
        text.Text = string.Format("{0}/{1}", tempSkillStore.getSkillLevel(skill.SkillCode), p.MaximumLevel);
	}
}
