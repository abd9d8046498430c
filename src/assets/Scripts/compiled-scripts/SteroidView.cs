/*
 * Borrows a pooled steroid effect, attaches it at the snail's origin and plays its child
 * animation. On expiry it stops the animation, returns the object under the same prefab key and
 * calls the base expiry at once, with no delay.
 */
using UnityEngine;

namespace AssemblyCSharp{
public class SteroidView : SkillViewBase {

	private GameObject steroid;
	
	public SteroidView() {}
	
	public override void refreshView (float positionOnField, Reference.SkillState state)
	{
		steroid = GameObjectRepository.getInstance().lendObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONSNAIL));
		steroid.transform.parent = playerView.transform;
		steroid.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		steroid.name = "steroidObject";
		steroid.transform.FindChild("skill_steroid_01").animation.Play();
	}
	
	protected override void onUpdate ()
	{
		//not used
	}
	
	protected override void skillExpired (Game.SkillBase sender)
	{
		// Depends on refreshView having set steroid first.
		steroid.transform.FindChild("skill_steroid_01").animation.Stop();
		GameObjectRepository.getInstance().returnObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONSNAIL), steroid);
		steroid = null;
		base.skillExpired (base.Skill);	
	}
}

}
