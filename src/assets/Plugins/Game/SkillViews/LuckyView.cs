/*
 * Attaches a lucky effect object to the player's view and caches two particle emitters on it. Each
 * time the skill raises OnskillSpecialEvent, procc emits a burst from both emitters and plays the
 * lucky sound. Expiry unsubscribes and returns the object.
 */
using UnityEngine;

using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class LuckyView : SkillViewBase
	{
		private GameObject lucky;
		private ParticleEmitter pe1;
		private ParticleEmitter pe2;
		
		public override void refreshView(float positionOnField, SkillState state)
		{
			// Removing before adding keeps repeated refreshes from subscribing procc more than
			// once.
			Skill.OnskillSpecialEvent -= procc;
			Skill.OnskillSpecialEvent += procc;

			lucky = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL));

			lucky.transform.parent = PlayerView.transform;
			lucky.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			lucky.name = "LuckyObject";
			
			pe1 = lucky.particleEmitter;

			// The second emitter comes from the child named skill_lucky_glow_01.
			pe2 = ((Transform) lucky.transform.FindChild("skill_lucky_glow_01")).particleEmitter;
		}

		protected override void onUpdate(){}
		
		protected override void skillExpired(SkillBase sender)
		{
			// Unsubscribes from the sender's event so later procs after expiry do not reach this
			// view.
			sender.OnskillSpecialEvent -= procc;

			GameObjectRepository.getInstance().returnObject(SkillPrefabLoader.getDefaultPrefabURI(sender.SkillCode, SkillState.ONSNAIL), lucky);

			lucky = null;

			base.skillExpired(sender);
		}
		

		private void procc(SkillBase sender)
		{
			// Unity's particleEmitter is null when the object has no emitter component, so each
			// emitter is checked before use.
			if(pe1 != null)
			{
				pe1.Emit();
			}

			if(pe2 != null)
			{
				pe2.Emit();
			}

			// skill sound effect
			AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
			audioClipRepository.playAudioSource(audioClipRepository.skill_lucky,false, AudioType.EFFECTS);
		}
	}
}
