using System;

using UnityEngine;

using AssemblyCSharp.Game;

namespace AssemblyCSharp
{
	/// <summary>
	/// Shows the flash overlay only on the screen of the local player it hits. Overlapping
	/// flashbangs share one overlay object, tracked by the static semaphore and dominantFlashbang.
	/// </summary>
	public class FlashbangView : SkillViewBase
	{
		/*
		 * Phases:
		 * 1. increase: Alpha value of the flashbang animation is stepwise increased.
		 * 2. maximum: Alpha value of the flashbang animation is on maximum. Stays until time is over.
		 * 3. decrease: Alpha value of the flashbang animation is stepwise decreased back to zero.
		 */
		public enum PhaseEnum
		{
			increase,
			maximum,
			decrease
		}
		
		private const float INCREASE_TIME = 0.25f;
		private const float ALPHA_CHANGE_RATE = 4.0f;
		private const float MAXIMUM_ALPHA = 1.0f;
		private const string COLOR_TINT = "_Color";
		
		/// <summary>
		/// Shared by all instances. The overlay takes the alpha of whichever instance last matched
		/// or beat the current dominant's alpha.
		/// </summary>
		private static FlashbangView dominantFlashbang;
		private PhaseEnum phase;
		private Camera gameCamera;	// necessary to attach flashbang animation in the local players camera
		private GameObject goFlashbang;	// child object of the game camera
		/// <summary>
		/// Counts this player's active flashbangs. The overlay is hidden only when the count drops
		/// back to zero.
		/// </summary>
		private static SkillSemaphore semaphore = new SkillSemaphore();
		private bool amIActive;
		
		private float alpha;
		private float time;
		
		public PhaseEnum Phase
		{
			get { return this.phase; }
		}
		
		public float Alpha
		{
			get { return this.alpha; }
		}

		protected override void skillActivated(SkillBase sender)
		{
			base.skillActivated(sender);

			// only affect the reference player
			gameCamera = RaceController.getGlobalReference().GameGUI.FieldControll.GameCamera;
			// Looked up before the player check, so skillExpired can still hide the overlay on
			// instances that never showed it.
			goFlashbang = gameCamera.gameObject.transform.FindChild("FlashbangAnimation").gameObject;

			if (playerView.Player.Id == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id)
			{
				phase = PhaseEnum.increase;
				alpha = 0.0f;
				time = 0.0f;
				goFlashbang.renderer.enabled = true;
				// amIActive marks that this instance took a semaphore slot, so it releases exactly
				// one slot on expiry.
				semaphore.skillStarted();
				amIActive = true;
			}

			// skill sound effect
			AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
			audioClipRepository.playAudioSource(audioClipRepository.skill_flashbang,false, AudioType.EFFECTS);

			// laughter
			int rand = UnityEngine.Random.Range(0,2);
			if(RaceSettings.getRaceSettingsInstance().Owner != null && sender.CastingPlayerId == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id && rand == 0)
			{
				audioClipRepository.playAudioSource(audioClipRepository.race_laughter.getRandomElement(), false, AudioType.EFFECTS);					
			}
		}
		
		protected override void skillExpired(SkillBase sender)
		{
			base.skillExpired(sender);
			
			// Only instances that started the semaphore release it; others would push the count
			// wrong.
			if (amIActive)
			{
				semaphore.skillExpired();
			}
			amIActive = false;
			
			if (!semaphore.isViewActive() && goFlashbang != null)
			{
				goFlashbang.renderer.enabled = false;
			}
		}
		
		/*
		 * increase the alpha value step by step until it reaches one
		 * stay on one until time runs out
		 * decrease alpha value step by step until it is zero
		 */
		protected override void onUpdate()
		{
			base.onUpdate();

			if (playerView != null && playerView.Player.Id == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id)
			{
				float deltaTime = Time.deltaTime;
				this.time += deltaTime;
				
				// The phase is recomputed from elapsed time every frame rather than advanced step
				// by step.
				if (this.time <= INCREASE_TIME)
				{
					phase = PhaseEnum.increase;
				}
				else if (MAXIMUM_ALPHA >= Skill.DurationTime)
				{
					phase = PhaseEnum.decrease;
				}
				else
				{
					phase = PhaseEnum.maximum;
				}
				
				switch (this.phase)
				{
					case PhaseEnum.increase:
						// At 4 per second, the 0.25 s increase phase brings alpha from 0 to about
						// 1.0.
						alpha = alpha + deltaTime * ALPHA_CHANGE_RATE;
						break;
					case PhaseEnum.maximum:
						alpha = MAXIMUM_ALPHA;
						break;
					case PhaseEnum.decrease:
						// Falls at 1 per second, so a full overlay fades out in about one second.
						alpha = alpha - deltaTime;
						break;
					default:
						alpha = 0.0f;
						break;
				}
				
				// Flashbang impairment is not an addition of the single flashbang impairments
				// only the flashbang impairment with the highest impact is used
				if (dominantFlashbang == null)
				{
					dominantFlashbang = this;
					setMaterial();
				}
				else if (alpha >= dominantFlashbang.Alpha)
				{
					dominantFlashbang = this;
					setMaterial();
				}
			}
		}
		
		private void setMaterial()
		{
			if (goFlashbang != null)
			{
				// Only the alpha channel is replaced; the tint's RGB stays as authored.
				Color mColor = goFlashbang.renderer.material.GetColor(COLOR_TINT);
				mColor.a = dominantFlashbang.Alpha;
				goFlashbang.renderer.material.SetColor(COLOR_TINT, mColor);
			}
		}
	}
}
