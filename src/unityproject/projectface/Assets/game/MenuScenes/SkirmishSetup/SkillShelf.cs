/*
 * One shelf row of up to three skill buttons. resize shows the shelf and its first i buttons and
 * records that count. setSkills then fills exactly that many buttons and registers each with the
 * selection slots, so resize must come first and selectedSkills must already be set.
 */
using AssemblyCSharp.DBObj;

using UnityEngine;

public class SkillShelf : MonoBehaviour {

	public SkillDescriptor[] buttons;
	public SelectedSkills selectedSkills;
	private int size;

	public void hide() {
		setVisible(false);
	}
	
	public void show() {
		setVisible(true);
	}
	
	public void setVisible(bool b) {
		Renderer[] r = GetComponentsInChildren<Renderer>();
		for(int i = 0; i < r.Length; i++) {
			r[i].enabled = b;
		}
	}

	public void resize(int i){
		// Accepts 0..3 buttons, and 0 shows an empty shelf. Other values leave the shelf
		// unchanged.
		if(i < 0 || i > 3){
			return;
		}
		setVisible(false);
		// setVisible(false) also hid the shelf's own renderer, so it is turned back on here.
		renderer.enabled = true;
		for(int j=0; j<i; j++){
			Renderer[] rs = buttons[j].GetComponentsInChildren<Renderer>();
			foreach(Renderer r in rs){
				r.enabled = true;
			}
		}
		size = i;
	}
	
	public void setSkills(Skills[] skillCodes) {
        // An array whose length differs from the last resize is ignored silently.
        if (skillCodes.Length != size) {
			return;
		}
		for(int i=0; i<size; i++){

			buttons[i].setSkill(skillCodes[i]);
			selectedSkills.newSkillButton(buttons[i].gameObject.GetComponent<ButtonBehaviour>());
		}
	}
}
