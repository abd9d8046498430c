/*
 * Blends the snail's material into a stone material while the skill is on the snail, and blends it
 * back when the skill expires. The material is loaded once, for all instances, by the static
 * constructor. skillExpired reverses the blend direction and subscribes to the
 * backward-blend-finished event; the base expiry is held back until that event fires.
 */
using UnityEngine;

namespace AssemblyCSharp {
public class StoneSkinView : SkillViewBase {
	
	#region class variables
	/// <summary>
	/// The stone material.
	/// </summary>
	private static Material stoneMaterial;
	
	#endregion
	
	#region constructor
	
	public StoneSkinView() {}
	
	#endregion
	
	#region class methods

	static StoneSkinView() {
		// Resources.Load with "as Material" gives null if the asset is missing or is not a
		// Material.
		StoneSkinView.stoneMaterial = Resources.Load("Materials/StoneSkinMaterial") as Material;
	}
	
	public override void refreshView (float positionOnField, Reference.SkillState state)
	{
		if (state == Reference.SkillState.ONSNAIL) {
			SetSnailPartsScript snailScript = playerView.GetComponent<SetSnailPartsScript>();
			snailScript.CustomMaterial = StoneSkinView.stoneMaterial;
			snailScript.UseCustomMaterial = true;
			snailScript.UseMaterialBlend = true;
			snailScript.BlendDirection = BlendDirection.FORWARD;
			snailScript.resetBlendTimer();
			
			AudioClipRepository audioClips = AudioClipRepository.getInstance();
			audioClips.playAudioSource(audioClips.skill_stone_skin, false, AudioType.EFFECTS);
		}
	}
	
	protected override void skillExpired (Game.SkillBase sender)
	{
		SetSnailPartsScript snailScript = playerView.GetComponent<SetSnailPartsScript>();
		snailScript.BlendDirection = BlendDirection.BACKWARD;
		snailScript.BackwardsMaterialBlendFinished += new SetSnailPartsScript.basicSetSnailPartsDelegate(blendFinished);
	}
	
	private void blendFinished(SetSnailPartsScript sender) {
		// A new delegate for the same instance method compares equal, so this removes the earlier
		// subscription and each expiry gets a single callback.
		sender.BackwardsMaterialBlendFinished -= new SetSnailPartsScript.basicSetSnailPartsDelegate(blendFinished);
		sender.UseCustomMaterial = false;
		sender.UseMaterialBlend = false;
		base.skillExpired(null);
	}
	
	#endregion
	}
}
