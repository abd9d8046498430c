/*
 * A popup showing a skill's name and description. ShowDialog redraws the labels at once, raises
 * their render queue to 3500, activates the turtle object, adds this object to TouchHandler's
 * whitelist and turns on its collider. A touch-up on it calls HideDialog, which reverses these
 * steps and clears the whole whitelist.
 */
using UnityEngine;
using AssemblyCSharp;

public class SkillInfoDialog : MonoBehaviour
{
	public GameObject skillTurtle;
	public TLabel nameLabel;
	public TLabel descLabel;
	
	public void ShowDialog(string skillName, string skillDesc) {
		nameLabel.Text = skillName;
		descLabel.Text = skillDesc;
		nameLabel.forceRedrawImmediate();
		descLabel.forceRedrawImmediate();
		nameLabel.getMeshBuilderObject().renderer.enabled = true;
		descLabel.getMeshBuilderObject().renderer.enabled = true;
		nameLabel.RenderQueue = 3500;
		descLabel.RenderQueue = 3500;
		skillTurtle.SetActiveRecursively(true);
		TouchHandler.getInstance().AddToWhiteList(gameObject);
		gameObject.collider.enabled = true;
	}
	
	public void HideDialog() {
		nameLabel.getMeshBuilderObject().renderer.enabled = false;
		descLabel.getMeshBuilderObject().renderer.enabled = false;
		skillTurtle.SetActiveRecursively(false);
		TouchHandler.getInstance().ClearWhiteList();
		gameObject.collider.enabled = false;
	}
	
	private void OnTouchUp(TouchInfo t) {
		HideDialog();
	}
}
