/*
 * Puts wings on the player's view when the skill lands on the snail and the player is not leading
 * the race, and returns them on expiry.
 */
using UnityEngine;

using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class HolySacrificeView : SkillViewBase
	{
		private GameObject wings;
		
		public override void refreshView(float positionOnField, SkillState state)
		{
			// A player in race position 1 gets no wings and no sound, and setAsActiveSkill is not
			// called for them.
			if (state == SkillState.ONSNAIL && playerView.Player.GetRacePosition() != 1)
			{
				wings = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL));
				wings.transform.parent = PlayerView.transform;
				wings.transform.rotation = PlayerView.transform.rotation;
				// The wings sit 5 units up and 0.5 forward in the player's local space and are
				// scaled up three times.
				wings.transform.localPosition = new Vector3(0.0f, 5.0f, 0.5f);
				wings.transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
				setAsActiveSkill();

				// skill sound effect
				AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
				audioClipRepository.playAudioSource(audioClipRepository.skill_holy_sacrifice, false, AudioType.EFFECTS);
			}
		}
		
		protected override void skillExpired(SkillBase sender)
		{
			// This check covers the leading-player case, where nothing was lent.
			if (wings != null)
			{
				GameObjectRepository.getInstance().returnObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL), wings);
				wings = null;
			}
			
			base.skillExpired(sender);

		}
	}
}
