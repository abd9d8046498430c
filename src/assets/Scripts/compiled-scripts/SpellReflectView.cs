/*
 * Displays a pooled spell-reflect shield that stays on the snail and keeps facing the game camera,
 * then plays a glow burst and a sound when the skill ends. refreshView borrows the ONSNAIL prefab,
 * caches its child objects, glow emitter and world scale, and orients it. onUpdate re-centres and
 * re-orients the shield every frame. skillExpired emits the glow and starts a 0.3-second
 * countdown; when it runs out, onUpdate plays the sound, detaches and returns the object, and
 * calls the base expiry. refreshView must run before skillExpired, because peSpellreflect is only
 * set there.
 */
using UnityEngine;

namespace AssemblyCSharp{
public class SpellReflectView : SkillViewBase {

	// GameObjects 
	private GameObject goSpellReflect;
	private GameObject goSpellReflectDefault;
	private GameObject goGlow;
	private GameObject goSkillSpellReflect01;
	private GameObject goSkillSpellReflectGlow01;
	/// <summary>
	/// Holds the world (lossy) scale at lend time; after unparenting, local scale equals world
	/// scale, so restoring it as localScale returns the object at its original size.
	/// </summary>
	private Vector3 scaleCopy;
	private ParticleEmitter peSpellreflect;
	
	// Power the skill off
	private bool powerOff;
	
	// Time until the skill really is off
	private float timeToPowerOff; 	
	
	public SpellReflectView() {}
	
	public override void refreshView (float positionOnField, Reference.SkillState state)
	{
		powerOff = false;
		timeToPowerOff = 0.3f;

		goSpellReflect = GameObjectRepository.getInstance().lendObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONSNAIL));
		goSpellReflectDefault = goSpellReflect.transform.FindChild("SpellReflectDefault").gameObject;
		goGlow = goSpellReflectDefault.transform.FindChild("glow").gameObject;
		goSkillSpellReflect01 = goSpellReflectDefault.transform.FindChild("skill_spellreflect_01").gameObject;
		goSkillSpellReflectGlow01 = goGlow.transform.FindChild("skill_spellreflect_glow_01").gameObject;
		scaleCopy = new Vector3(goSpellReflect.transform.lossyScale.x, goSpellReflect.transform.lossyScale.y, goSpellReflect.transform.lossyScale.z);
		
		goSpellReflect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);	
		goSpellReflect.transform.position = playerView.transform.position;
		peSpellreflect = goSkillSpellReflectGlow01.GetComponent<ParticleEmitter>();
		
		Vector3 pos = RaceController.getGlobalReference().GameGUI.FieldControll.GameCamera.transform.position - goSpellReflect.transform.position;
		pos.Normalize();
		
		goSkillSpellReflect01.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		// FromToRotation turns the prefab's negative X axis toward the camera direction computed
		// just above.
		goSpellReflect.transform.rotation = Quaternion.FromToRotation(Vector3.left, pos);
		
		goSpellReflect.name = "SpellReflectObject";
		
		goSkillSpellReflect01.animation.Play();
	}
	
	protected override void onUpdate ()
	{
		// After the object has been returned the field is null, so the per-frame follow stops.
		if (goSpellReflect != null && playerView != null)
		{
			Vector3 pos = RaceController.getGlobalReference().GameGUI.FieldControll.GameCamera.transform.position - goSpellReflect.transform.position;
			pos.Normalize();
			goSpellReflect.transform.position = playerView.transform.position;
			goSpellReflect.transform.rotation = Quaternion.FromToRotation(Vector3.left, pos);
		}
		
		if (powerOff){
			timeToPowerOff -= Time.deltaTime;
			if (timeToPowerOff <= 0.0f){
				AudioClipRepository audioClips = AudioClipRepository.getInstance();
				audioClips.playAudioSource(audioClips.skill_spellreflect, false, AudioType.EFFECTS);
				
				
				if (goSpellReflect != null)
				{
					goSpellReflect.transform.parent = null;
					goSpellReflect.transform.localScale = scaleCopy;
					GameObjectRepository.getInstance().returnObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONSNAIL), goSpellReflect);
				}
				
				goSpellReflect = null;				
				
				this.powerOff = false;
				// Re-arms the 0.3-second delay for the next expiry.
				timeToPowerOff = 0.3f;
				base.skillExpired(base.Skill);
			}
		}
	}
	
	
	protected override void skillExpired (Game.SkillBase sender)
	{
		peSpellreflect.Emit();
		powerOff = true;
	}
	
}

}
