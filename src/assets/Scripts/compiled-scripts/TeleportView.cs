using UnityEngine;

namespace AssemblyCSharp{
	public class TeleportView : SkillViewBase {
		
		// GameObjects
		private GameObject goTeleport;				// first particleEmitter
		private GameObject goTeleport2;				// second particleEmitter
		private ParticleEmitter peTeleport;			// will be deativated and destroyed in the end
		private ParticleEmitter peTeleport2;		// will be deativated and destroyed in the end
		
		/// <summary>
		/// The sender, it helps to call skillExpired on the right object 
		/// </summary>
		private Game.SkillBase sender;
		
		/// <summary>
		/// Timer to check when to deactivate particle emitters
		/// </summary>
		private float myTimer;
		
		public TeleportView() {}
			
		public override void refreshView (float positionOnField, Reference.SkillState state)
		{
			// Both pooled objects are lent only in the ONSNAIL state. The cleanup in onUpdate
			// assumes they exist.
			if (state == Reference.SkillState.ONSNAIL){

				goTeleport = GameObjectRepository.getInstance().lendObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONSNAIL));				
			
				// Skill distance in model units times the model-to-world scale. For example, a
				// distance of 3 at scale 2 gives 6, so the second effect sits 8 units ahead.
				float teleportLength = ((Game.Teleport)base.Skill).Distance * ViewMapSkirmish.MyModelToWorldScale;

				peTeleport = goTeleport.transform.FindChild("skill_teleport_01").particleEmitter;
				
				goTeleport2 = GameObjectRepository.getInstance().lendObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONSNAIL));
			
				// If the snail moves forwarrds
				if(base.playerView.Player.FaceForward)
				{
					goTeleport.transform.position = new Vector3(PlayerView.gameObject.transform.position.x,
					                                        PlayerView.gameObject.transform.position.y,
					                                        PlayerView.gameObject.transform.position.z + 2);
				
					goTeleport2.transform.position = new Vector3(PlayerView.gameObject.transform.position.x,
					                                         PlayerView.gameObject.transform.position.y,
					                                         PlayerView.gameObject.transform.position.z + teleportLength + 2);
				}
				else
				{
					goTeleport.transform.position = new Vector3(PlayerView.gameObject.transform.position.x,
					PlayerView.gameObject.transform.position.y,
					PlayerView.gameObject.transform.position.z - 2);
				
					goTeleport2.transform.position = new Vector3(PlayerView.gameObject.transform.position.x,
					                                         PlayerView.gameObject.transform.position.y,
				                                         PlayerView.gameObject.transform.position.z - teleportLength - 2);
				}
			
				peTeleport2 = goTeleport2.transform.FindChild("skill_teleport_01").particleEmitter;
			
				// start the particle emitting
				peTeleport.emit = true;			
				peTeleport2.emit = true;
			}
			base.refreshView(positionOnField, state);
		}

		protected override void onUpdate ()
		{
			// Zero means idle. Only a positive timer, started by skillExpired, counts down.
			if(myTimer > 0.0f)
			{
				myTimer -= Time.deltaTime;
				
				// time is over, remove the instances and their childs
				if(myTimer <= 0.0f)
				{
					// Clamping to zero makes this cleanup run once.
					myTimer = 0.0f;
					peTeleport.emit = false;
					peTeleport2.emit = false;
					peTeleport.ClearParticles();
					peTeleport2.ClearParticles();
					GameObjectRepository.getInstance().returnObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONSNAIL), goTeleport);
					goTeleport = null;
					GameObjectRepository.getInstance().returnObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONSNAIL), goTeleport2);
					goTeleport2 = null;
					
					// tell the skill it is expired so that all following skills can be deleted
					base.skillExpired(sender);
				}
			}

			
		}
		
		/// <summary>
		/// Expiry only starts a 2-second timer. onUpdate then stops and clears both emitters,
		/// returns both objects and notifies the base.
		/// </summary>
		protected override void skillExpired (Game.SkillBase sender)
		{
			myTimer = 2.0f;
		}
	}
}
