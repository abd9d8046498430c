/*
 * Moves a trap object from the casting player's CATRigNeck transform to its spot on the field
 * along an arc, then delays the base class's activation and expiry handling by a short power-down
 * interval. refreshView picks the start and end points and the flight duration, onUpdate moves the
 * object each frame and counts down the power-down timer, and skillExpired only arms that timer.
 * The base skillActivated and skillExpired therefore run together from onUpdate, 0.5 s after
 * expiry is signalled.
 */
using UnityEngine;

using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class GeneralTrapView : SkillViewBase
	{
		private const float END_ANIMATION_DURATION = 0.5f; // [s] Defines the time needed to power down the skill after getting the corresponding signal via skillExpired
		private const float FLIGHT_HEIGHT = 3.25f;
		
		public GameObject goGeneralTrap;
		
		private Vector3 startPosition;
		private Vector3 endPosition;
		
		private float time;
		private float flightDuration;
		

		private ViewPlayerSkirmish castingPlayer;
		
		private bool powerOff;
		private float timeToPowerOff;
		
		public override void refreshView(float positionOnField, SkillState state)
		{
			this.powerOff = false;
			this.timeToPowerOff = END_ANIMATION_DURATION;

			InitFieldPrefab();
			this.goGeneralTrap = fieldPrefab;
			goGeneralTrap.transform.position = PlayerView.Position;
			setGameObjectWorldPosition(goGeneralTrap, positionOnField);
			
			// The field position is stored as the flight target here, because the object's
			// position is overwritten with startPosition further down.
			endPosition = goGeneralTrap.transform.position;

			foreach(ViewFieldSkirmish fieldViews in RaceController.getGlobalReference().GameGUI.MyViewSkirmishMap.MyFields)
			{
				if(fieldViews.Player_view.Player.Id == this.Skill.CastingPlayerId)
				{
					castingPlayer = fieldViews.Player_view;
				}
			}
			
			// If no field view matches the caster, startPosition keeps its previous value, which
			// is the zero vector on first use.
			if(castingPlayer != null)
			{
				startPosition = castingPlayer.transform.FindRecursively("CATRigNeck").position;
				castingPlayer.AnimateOnLassoDrop(this.Skill);
			}
			
			goGeneralTrap.transform.position = startPosition;
			
			goGeneralTrap.renderer.enabled = true;
			
			time = 0;
			// For example, a DurationOnField of 3.0 gives 2.5 s of flight and leaves 0.5 s for
			// power-down. If DurationOnField is 0.5 or less, the flight branch never runs, because
			// time is already positive on the first update.
			flightDuration = Skill.DurationOnField - END_ANIMATION_DURATION;
		}
		
		protected override void skillActivated(SkillBase sender){}
		
		protected override void onUpdate()
		{
			time += Time.deltaTime;
			
			if(time <= flightDuration)
			{
				// This is a straight-line interpolation plus a sine lift. At half the flight the
				// object is at the midpoint raised by 3.25; at the start and end the lift is zero,
				// so it starts and lands exactly on the two points.
				goGeneralTrap.transform.position = startPosition + (endPosition - startPosition)*(time/flightDuration) + new Vector3(0,FLIGHT_HEIGHT*Mathf.Sin(Mathf.PI*(time/flightDuration)),0);
			}
					
			if(this.powerOff)
			{
				this.timeToPowerOff -= Time.deltaTime;
				
				if(this.timeToPowerOff <= 0.0)
				{
					this.powerOff = false;
					this.timeToPowerOff = END_ANIMATION_DURATION;
					
					// The base activation runs only here, because skillActivated is overridden
					// with an empty body.
					base.skillActivated(null);
					base.skillExpired(null);
				}
			}
			
		}
		
		protected override void skillExpired(SkillBase sender)
		{
			// Another expiry signal restarts the full 0.5 s countdown.
			this.timeToPowerOff = END_ANIMATION_DURATION;
			this.powerOff = true;			
		}
	}
}
