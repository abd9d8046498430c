/*
 * Shows an animated head on a player's view and allows at most one head per player across
 * instances through a static list of player Ids. An instance whose player is already in the list
 * sets showMe to false and does not lend a head. It then checks the list again every frame in
 * onUpdate, and once the Id is gone it lends its own head. Expiry returns any head it holds and
 * removes the player's Id.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class IntimidationRevengeView : SkillViewBase
	{
		/// <summary>
		/// Shared by all instances; an Id stays in the list from the moment a head is lent for that
		/// player until some instance for that player expires.
		/// </summary>
		private static List<int> playersWhoUsingThisSkill = new List<int>();
		
		private GameObject intimidationHead;
		
		private bool showMe = true;

		public override void refreshView(float positionOnField, SkillState state)
		{
			if (state == SkillState.ONSNAIL)
			{
				// If the player already shows a head, this instance backs off and lets onUpdate
				// retry.
				foreach (int stackedPlayerId in playersWhoUsingThisSkill)
				{
					if (stackedPlayerId == this.PlayerView.Player.Id)
					{
						showMe = false;
						return;
					}
				}
			
				playersWhoUsingThisSkill.Add(this.PlayerView.Player.Id);
				
				intimidationHead = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL));
				
				if (intimidationHead == null)
				{
					UnityEngine.MonoBehaviour.print(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL));
				}
				
				intimidationHead.transform.parent = PlayerView.transform;
				intimidationHead.transform.localPosition = new Vector3 (0.0f, 0.7f, -0.2f);
				intimidationHead.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
				intimidationHead.transform.rotation = PlayerView.transform.rotation;
				// This assignment replaces the rotation set on the line above, so the head ends up
				// at a fixed world rotation of -90 degrees about x.
				intimidationHead.transform.rotation = Quaternion.AngleAxis(-90, new Vector3(1, 0 , 0));
			
				// skill sound effect
				AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
				audioClipRepository.playAudioSource(audioClipRepository.skill_intimidation_debuff.getRandomElement(),false, AudioType.EFFECTS);
				
				int rand = UnityEngine.Random.Range(0,2);
				if(RaceSettings.getRaceSettingsInstance().Owner != null && Skill.CastingPlayerId == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id && rand == 0)
				{
					audioClipRepository.playAudioSource(audioClipRepository.race_laughter.getRandomElement(), false, AudioType.EFFECTS);					
				}
				
				intimidationHead.animation.Play();
			}
		}
		
		protected override void onUpdate()
		{
			if (showMe && !intimidationHead.animation.isPlaying)
			{
				intimidationHead.animation.Play();
			}
			
			if (!showMe)
			{
				
				// Each pass sets showMe to true and resets it to false on a match. With a
				// non-empty list and no match, showMe ends true. With an empty list, showMe stays
				// false; the head is still lent, and on the next frame the loop finds this
				// player's own Id and returns early.
				foreach (int stackedPlayerId in playersWhoUsingThisSkill)
				{
					showMe = true;
					if (stackedPlayerId == this.PlayerView.Player.Id)
					{
						showMe = false;
						return;
					}
				}
				
				// This takeover path plays the debuff sound but not the laughter.
				playersWhoUsingThisSkill.Add(this.PlayerView.Player.Id);
					
				intimidationHead = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL));
					
				if (intimidationHead == null)
				{
					UnityEngine.MonoBehaviour.print(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL));
				}
					
				intimidationHead.transform.parent = PlayerView.transform;
				intimidationHead.transform.localPosition = new Vector3 (0.0f, 0.7f, -0.2f);
				intimidationHead.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
				intimidationHead.transform.rotation = PlayerView.transform.rotation;
				intimidationHead.transform.rotation = Quaternion.AngleAxis(-90, new Vector3(1, 0 , 0));
				
				// skill sound effect
				AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
				audioClipRepository.playAudioSource(audioClipRepository.skill_intimidation_debuff.getRandomElement(),false, AudioType.EFFECTS);
				
				intimidationHead.animation.Play();
			}
		}
		
		protected override void skillExpired(SkillBase sender)
		{
			if (intimidationHead != null)
			{
				GameObjectRepository.getInstance().returnObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL), intimidationHead);
			}
			
			// Removes this player's Id whether or not this instance added it.
			playersWhoUsingThisSkill.Remove(this.PlayerView.Player.Id);

			intimidationHead = null;

			base.skillExpired(sender);
		}
		
	}
}
