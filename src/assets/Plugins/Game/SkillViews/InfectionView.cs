/*
 * Shows infection smoke. refreshView takes the smoke child of the field prefab and starts it
 * emitting. Activation moves the smoke onto the player and hides the rest of the field prefab, and
 * expiry stops the smoke and puts it back under the prefab.
 */
using System;

using UnityEngine;

using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class InfectionView : SkillViewBase
	{
		private GameObject smoke;
		private GameObject prefabWithoutSmoke;
		
		public override void refreshView(float positionOnField, SkillState state)
		{
			base.refreshView(positionOnField, state);

			if (state == SkillState.ONSNAIL)
			{
				// skillActivated uses smoke without a null check, so a refresh in the ONSNAIL
				// state must come before activation.
				smoke = ((Transform) fieldPrefab.transform.FindChild("infection_smoke_02")).gameObject;
				smoke.gameObject.particleEmitter.emit = true;
			}
		}
		
		protected override void skillActivated(SkillBase sender)
		{
			smoke.transform.parent = PlayerView.transform;
			smoke.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			setAsActiveSkill();
			
			
			// skill sound effect
			AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
			audioClipRepository.playAudioSource(audioClipRepository.skill_infection,false, AudioType.EFFECTS);
			
			int rand = UnityEngine.Random.Range(0,2);
			if(RaceSettings.getRaceSettingsInstance().Owner != null && sender.CastingPlayerId == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id && rand == 0)
			{
				audioClipRepository.playAudioSource(audioClipRepository.race_laughter.getRandomElement(), false, AudioType.EFFECTS);					
			}
			
			// The smoke was moved out from under fieldPrefab first, so deactivating the prefab's
			// hierarchy leaves the smoke emitting on the player.
			fieldPrefab.SetActiveRecursively(false);
		}
		
		protected override void skillExpired(SkillBase sender)
		{
			if (smoke != null)
			{
				smoke.particleEmitter.emit = false;
				// The smoke goes back under the field prefab so that the prefab owns it again.
				smoke.transform.parent = fieldPrefab.transform;
				smoke = null;
			}

			base.skillExpired(sender);
		}
		
		/// <summary>
		/// Overrides onUpdate with no per-frame work.
		/// </summary>
		protected override void onUpdate(){}
	}
}
