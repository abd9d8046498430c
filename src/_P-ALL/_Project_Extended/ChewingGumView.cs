/*
 * Borrows a trail object from the shared object pool when the skill activates. The prefab is
 * chosen by the sender's skill code in its on-snail state, and the trail is attached 4 units above
 * the player's snail. It also plays the chewing gum sound and sometimes a laugh. Expiry destroys
 * the trail and then calls base expiry.
 */
using UnityEngine;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class ChewingGumView : SkillViewBase
	{
        protected override void skillActivated(AssemblyCSharp.Game.SkillBase sender)
		{
            this.traceLine = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(sender.SkillCode, SkillState.ONSNAIL));
			this.traceLine.name = "ChewingGumTrail";
			// The trail is parented first, so the localPosition set next is relative to the snail
			// and the trail follows it.
			this.traceLine.transform.parent = playerView.transform;
			this.traceLine.transform.localPosition = new Vector3 (0.0f, 4.0f, 0.0f);

			AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
            audioClipRepository.playAudioSource(audioClipRepository.skill_chewing_gum, false, AudioType.EFFECTS);

            int laugh = UnityEngine.Random.Range(0, 2);
            if (RaceSettings.getRaceSettingsInstance().Owner != null && sender.CastingPlayerId == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id && laugh == 0)
            {
                audioClipRepository.playAudioSource(audioClipRepository.race_laughter.getRandomElement(), false, AudioType.EFFECTS);
            }
            base.skillActivated(sender);
		}
		
		private GameObject traceLine;

        protected override void onUpdate()
        { }
		
		protected override void skillExpired(AssemblyCSharp.Game.SkillBase sender)
		{
            Object.Destroy(this.traceLine);
            base.skillExpired(sender);
        }
	}
}
