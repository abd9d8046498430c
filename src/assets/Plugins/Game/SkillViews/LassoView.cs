/*
 * Draws a lasso from the casting player's CATRigNeck toward the target's. refreshView lends the
 * lasso object and its LineRenderer and resolves both bones. onUpdate waits OPEN_ANIMATION_TIME,
 * then moves the lasso end toward the target over LassoTravelingTime. skillExpired only sets
 * powerOff, and onUpdate later returns the object and runs base.skillExpired.
 */
using System;

using UnityEngine;

using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class LassoView : SkillViewBase
	{
		private const float OPEN_ANIMATION_TIME = 1.0f;
		
		private GameObject goLasso;
		private LineRenderer lrLasso;
		private GameObject goStartBone;
		private GameObject goEndBone;

		private bool powerOff;
		private bool openAnimationDone;
		private float timeToPowerOff;
		private float openAnimationTime;
		
		private ViewPlayerSkirmish castingPlayer;
		
		private float lassoTravelingTime;
		private float currentTravelingTime;
		
		public LassoView()
		{
			
		}
		
		public override void refreshView(float positionOnField, SkillState state)
		{
			this.powerOff = false;
			this.openAnimationDone = false;
			this.openAnimationTime = OPEN_ANIMATION_TIME;
			// Because this starts at zero and skillExpired does not change it, the power-off
			// branch finishes on the first update after expiry.
			this.timeToPowerOff = 0.0f;

			lassoTravelingTime = ((Lasso)Skill).LassoTravelingTime;

			UnityEngine.Debug.Log("LassoTravelingTime: " + lassoTravelingTime);

			currentTravelingTime = 0.0f;

			goLasso = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL));

			lrLasso = ((Transform) goLasso.transform.FindChild("lasso_trail_01")).GetComponent<LineRenderer>();

			foreach(ViewFieldSkirmish fieldViews in RaceController.getGlobalReference().GameGUI.MyViewSkirmishMap.MyFields)
			{
				if(fieldViews.Player_view.Player.Id == this.Skill.CastingPlayerId)
				{
					castingPlayer = fieldViews.Player_view;
				}
			}
			
			goEndBone = ((Component)playerView).transform.FindRecursively("CATRigNeck").gameObject;
			// If the caster is not found, the start and end are the same bone, so the line has
			// zero length at the target's neck.
			goStartBone = goEndBone;

			if(castingPlayer != null)
			{
				UnityEngine.Debug.Log("van caster");
				goStartBone = ((Component)castingPlayer).transform.FindRecursively("CATRigNeck").gameObject;
				castingPlayer.AnimateOnLassoDrop(this.Skill);
			}

			openAnimationDone = false;

			// skill sound effect
			AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
			audioClipRepository.playAudioSource(audioClipRepository.skill_lasso, false, AudioType.EFFECTS);

			int rand = UnityEngine.Random.Range(0,2);
			if(RaceSettings.getRaceSettingsInstance().Owner != null && Skill.CastingPlayerId == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id && rand == 0)
			{
				audioClipRepository.playAudioSource(audioClipRepository.race_laughter.getRandomElement(), false, AudioType.EFFECTS);					
			}
		}
		
		protected override void onUpdate()
		{
			this.openAnimationTime -= Time.deltaTime;
			
			if(!openAnimationDone)
			{
				// After about 1 s of updates, the drawing phase below begins.
				if(openAnimationTime <= 0.0f)
				{
					openAnimationDone = true;
					openAnimationTime = OPEN_ANIMATION_TIME;
				}

			}
			else
			{
				currentTravelingTime += Time.deltaTime;

				goLasso.renderer.enabled = true;
				lrLasso.enabled = true;
		
				// The start point is refreshed every frame so the line follows a moving caster.
				lrLasso.SetPosition(0, goStartBone.transform.position);

				Vector3 movingLassoLine = goEndBone.transform.position - goStartBone.transform.position;
				// With a LassoTravelingTime of 2 s, after 0.5 s the rate is 0.25 and the lasso is
				// a quarter of the way to the target. A zero LassoTravelingTime gives +Infinity,
				// which is clamped to 1, so the lasso jumps straight to the target.
				float movementRate = currentTravelingTime / lassoTravelingTime;

				if(movementRate > 1.0f)
				{
					movementRate = 1.0f;
				}
				movingLassoLine = movingLassoLine * movementRate;
				movingLassoLine = movingLassoLine + goStartBone.transform.position;

				goLasso.transform.position = movingLassoLine;

				lrLasso.SetPosition(1, movingLassoLine);
			}
			
			if(powerOff)
			{
				this.timeToPowerOff -= Time.deltaTime;
			
				if(this.timeToPowerOff <= 0.0)
				{
					// Hidden before it is returned to the repository.
					goLasso.renderer.enabled = false;
					lrLasso.enabled = false;
					GameObjectRepository.getInstance().returnObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL), goLasso);
					goLasso = null;

					powerOff = false;
					this.timeToPowerOff = 1.0f;

					// Base expiry runs only here, after the lasso has been released.
					base.skillExpired(this.Skill);
				}
			}
		}
		
		protected override void skillExpired(SkillBase sender)
		{
			// No cleanup happens here; onUpdate does it once powerOff is seen.
			this.powerOff = true;
		}
	}
}
