/*
 * Shows a pooled preparation effect on the player's snail and returns it to the pool two seconds
 * after the skill expires. refreshView borrows the ONSNAIL prefab, parents it at the snail's
 * origin and fires a burst from it and its glow child. skillExpired only arms the countdown, and
 * onUpdate runs the actual cleanup and the base expiry.
 */
using UnityEngine;

namespace AssemblyCSharp{
public class PreparationView : SkillViewBase {

	private GameObject preparation;
	
	// Power the skill off
	private bool powerOff;
	
	// Time until the skill really is off
	private float timeToPowerOff; 
	
	public PreparationView(){}
	
	public override void refreshView (float positionOnField, Reference.SkillState state)
	{
		powerOff = false;
		timeToPowerOff = 2.0f;
		
		preparation = GameObjectRepository.getInstance().lendObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONSNAIL));
		preparation.transform.parent = playerView.transform;
		preparation.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);	
		
		preparation.name = "PreparationObject";
		
		preparation.particleEmitter.Emit();
		preparation.transform.FindChild("skill_preparation_glow_01").particleEmitter.Emit();
	}
	
	protected override void onUpdate ()
	{
		if (powerOff){
			this.timeToPowerOff -= Time.deltaTime;
					
			if (this.timeToPowerOff <= 0.0f){
				// The object is returned under the same prefab key it was lent with, so the pool
				// files it back correctly.
				GameObjectRepository.getInstance().returnObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONSNAIL), preparation);
				preparation = null;
			
				this.powerOff = false;
				// The 1.0 written here never takes effect, because refreshView sets the timer back
				// to 2.0 before the next countdown.
				this.timeToPowerOff = 1.0f;
				base.skillExpired(base.Skill);
			}
		}
	}
	
	
	protected override void skillExpired (Game.SkillBase sender)
	{
		powerOff = true;
	}
	
}

}
