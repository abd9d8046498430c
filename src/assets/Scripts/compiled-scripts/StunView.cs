/*
 * On activation, moves the stun-birds emitter from the field prefab onto the snail, switches the
 * player's animation to "stun" and plays the stun sound. When the caster is the local owner, it
 * also plays a laughter clip about half of the time. On expiry, the birds go back under the field
 * prefab and are deactivated, and normal animation resumes.
 */
using UnityEngine;

namespace AssemblyCSharp{
	public class StunView : SkillViewBase {
		
		
		private ParticleEmitter birds = null;
		private GameObject myStun = null;	
		
		public StunView() {}

		
		#region implemented abstract members of SkillViewBase	
		protected override void skillActivated (Game.SkillBase sender)
		{
			birds = fieldPrefab.transform.FindChild("stun_birds_01").GetComponent<ParticleEmitter>();
			myStun = fieldPrefab;
			birds.gameObject.transform.parent = playerView.transform;
			birds.emit = true;
			birds.gameObject.transform.localPosition = new Vector3(0.0f, 10.0f, 0.7f);
			
			playerView.PlayAnimation = false;
			
			playerView.animation.Play("stun");

			//sound
			AudioClipRepository audioClips = AudioClipRepository.getInstance();
			audioClips.playAudioSource(audioClips.skill_stun, false, AudioType.EFFECTS);
			
			// The int overload excludes the upper bound, so i is 0 or 1 and the laughter plays on
			// 0, about half of the time.
			int i = UnityEngine.Random.Range(0, 2);
			
			if (RaceSettings.getRaceSettingsInstance().Owner != null) {
				// play a voice response when it is my skill!
				if (sender.CastingPlayerId == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id && i == 0)
					audioClips.playAudioSource(audioClips.race_laughter.getRandomElement(), false, AudioType.EFFECTS);
			}
			base.skillActivated (sender);
		}
		
		
		protected override void skillExpired (Game.SkillBase sender)
		{
			// Skips the birds when activation never ran; clearing birds also makes a second expiry
			// skip this block.
			if (birds != null) {
				birds.gameObject.transform.parent = myStun.transform;
				birds.gameObject.active = false;
				birds.emit = false;
				birds = null;
			}
			
			playerView.animation.Stop("stun");
			playerView.PlayAnimation = true;
			base.skillExpired (sender);
		}
		#endregion
		
	}
}
