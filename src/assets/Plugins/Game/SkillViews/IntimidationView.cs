/*
 * Lends a head object onto the player's view when the skill reaches the snail, restarts its
 * animation every frame it has stopped so it loops, and returns the object on expiry.
 */
using UnityEngine;

using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class IntimidationView : SkillViewBase
	{
		private GameObject intimidationHead;
		
		public IntimidationView()
		{
			
		}
		
		public override void refreshView(float positionOnField, SkillState state)
		{
			if (state == SkillState.ONSNAIL)
			{
				intimidationHead = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL));
				intimidationHead.transform.parent = PlayerView.transform;
				// The head sits 0.8 up and 0.2 back in the player's local space, at 0.35 scale.
				intimidationHead.transform.localPosition = new Vector3 (0.0f, 0.8f, -0.2f);
				intimidationHead.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
				intimidationHead.transform.rotation = PlayerView.transform.rotation;
			
				// skill sound effect
				AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
				audioClipRepository.playAudioSource(audioClipRepository.skill_intimidation_buff.getRandomElement(),false, AudioType.EFFECTS);
			}
		}
		
		protected override void onUpdate()
		{
			// The head is dereferenced without a check, so an ONSNAIL refresh must come before the
			// first update.
			if (!intimidationHead.animation.isPlaying)
			{
				intimidationHead.animation.Play();
			}
		}
		
		protected override void skillExpired(SkillBase sender)
		{
			// The head is returned without a null check, so this also relies on the ONSNAIL
			// refresh having run.
			GameObjectRepository.getInstance().returnObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL), intimidationHead);
			
			intimidationHead = null;

			base.skillExpired(sender);
		}
		
	}
}
