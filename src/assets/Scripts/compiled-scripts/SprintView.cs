/*
 * Switches on the snail's own sprint blur emitter, with a random sprint sound, when the skill is
 * shown on the snail. It switches the blur off on expiry before calling the base expiry.
 */
using UnityEngine;

namespace AssemblyCSharp {
	public class SprintView : SkillViewBase {	
		
		private ParticleEmitter blur;					// the blur 
		
		
		public SprintView() {}
		
		public override void refreshView (float positionOnField, Reference.SkillState state)
		{
			if (state == Reference.SkillState.ONSNAIL){
				AudioClipRepository audioClips = AudioClipRepository.getInstance();
				audioClips.playAudioSource(audioClips.skill_sprint.getRandomElement(), false, AudioType.EFFECTS);
				
				blur = playerView.transform.FindChild("sprint_blur_01").GetComponent<ParticleEmitter>();
				blur.emit = true;
				blur.transform.parent = playerView.transform;
				blur.transform.rotation = playerView.transform.rotation;
			}
			// The base refresh runs for every state, not only ONSNAIL.
			base.refreshView (positionOnField, state);
		}
		
		protected override void skillExpired (Game.SkillBase sender)
		{
			blur.emit = false;
			
			base.skillExpired (null);
		}
	}
}
