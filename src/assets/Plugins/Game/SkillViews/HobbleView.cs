/*
 * Hangs a hobble object on a player's CATRigNeck and counts stacked hobbles per player in a static
 * dictionary of semaphores keyed by player Id. The first activation for a player lends the object
 * and stores it in HOBBLES under that Id. The expiry that leaves the player's semaphore inactive
 * returns that object and removes the entry. The static hobble field only refers to the object
 * lent most recently.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class HobbleView : SkillViewBase
	{
		private static Dictionary<int, SkillSemaphore> ACTIVE_SKILLS;
		private static GameObject hobble;
		private static Dictionary<int, GameObject> HOBBLES = new Dictionary<int, GameObject>();
		private bool amIActive;
		
		/// <summary>
		/// The first instance built fills ACTIVE_SKILLS from the players known at that moment. Each
		/// player Id used later must be among them, because the dictionary indexer throws on a
		/// missing key.
		/// </summary>
		public HobbleView()
		{
			if (ACTIVE_SKILLS == null)
			{
				ACTIVE_SKILLS = new Dictionary<int, SkillSemaphore>();
				
				RaceSettings raceSettings = RaceSettings.getRaceSettingsInstance();
				foreach (Player player in raceSettings.getPlayers())
				{
					ACTIVE_SKILLS[player.Id] = new SkillSemaphore();
				}
			}
		}

		protected override void skillActivated(SkillBase sender)
		{
			// Only the first hobble stacked on this player lends an object; later ones reuse it.
			if (!ACTIVE_SKILLS[playerView.Player.Id].isViewActive())
			{
				hobble = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(sender.SkillCode, SkillState.ONSNAIL));
				hobble.transform.parent = ((Component)playerView).transform.FindRecursively("CATRigNeck");
				hobble.name = "HobbleObject";
				HOBBLES[playerView.Player.Id] = hobble;
			}

			// Every activation is counted, including stacked ones, so each one needs a matching
			// expiry.
			ACTIVE_SKILLS[playerView.Player.Id].skillStarted();
			amIActive = true;

			// skill sound effect
			AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
			audioClipRepository.playAudioSource(audioClipRepository.skill_hobble,false, AudioType.EFFECTS);

			// laughter
			int rand = UnityEngine.Random.Range(0,2);
			if(RaceSettings.getRaceSettingsInstance().Owner != null && sender.CastingPlayerId == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id && rand == 0)
			{
				audioClipRepository.playAudioSource(audioClipRepository.race_laughter.getRandomElement(), false, AudioType.EFFECTS);					
			}

			base.skillActivated(sender);
		}
		
		protected override void skillExpired(SkillBase sender)
		{
			if (amIActive)
			{
				ACTIVE_SKILLS[playerView.Player.Id].skillExpired();

				// With two stacked hobbles, the first expiry keeps the object and the second
				// returns it.
				if (!ACTIVE_SKILLS[playerView.Player.Id].isViewActive())
				{
					GameObjectRepository.getInstance().returnObject(SkillPrefabLoader.getDefaultPrefabURI(sender.SkillCode, SkillState.ONSNAIL), HOBBLES[playerView.Player.Id]);
					HOBBLES.Remove(playerView.Player.Id);
					hobble = null;
				}
			}
			// Cleared so a repeated expiry on this instance does not decrement the semaphore
			// again.
			amIActive = false;

			base.skillExpired(sender);
		}
	}
}
