/*
 * Shows a ghost object above the player's view, pushed ahead along world z by the skill's
 * GhostDistance. A semaphore shared by all GhostView instances controls who may lend the ghost: a
 * view lends one only when the semaphore reports no active view. A view that is refused in
 * refreshView retries every frame in onUpdate until the semaphore frees up.
 */
using UnityEngine;

using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class GhostView : SkillViewBase
	{
		private const float OFFSET_Y_FOR_GHOST = 1.285f;
		
		private static SkillSemaphore semaphoreGhost = new SkillSemaphore();
		private GameObject ghost;
		private float position;
		private bool amIActive;
		
		public override void refreshView(float positionOnField, SkillState state)
		{	
			if(!semaphoreGhost.isViewActive())
			{
				amIActive = true;
				ghost = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL));

				ghost.transform.parent = PlayerView.transform;
				ghost.name = "GhostObject";

				semaphoreGhost.skillStarted();

				// skill sound effect
				AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
				audioClipRepository.playAudioSource(audioClipRepository.skill_ghost,false, AudioType.EFFECTS);

				base.refreshView(positionOnField, state);
			}
		}
		
		protected override void onUpdate()
		{
			if(amIActive)
			{
				this.position = this.PlayerView.Player.Position + ((Ghost)Skill).GhostDistance;
				// x and y follow the parent and y is raised by 1.285. z is offset by GhostDistance
				// converted with the model-to-world scale; for example, a GhostDistance of 2 with
				// a scale of s moves the ghost 2·s along world z. This sets the world position, so
				// the parent's rotation does not turn the offset.
				ghost.transform.position = new Vector3(ghost.transform.parent.position.x, ghost.transform.parent.position.y + OFFSET_Y_FOR_GHOST, ghost.transform.parent.position.z + ((Ghost)Skill).GhostDistance * ViewMapSkirmish.MyModelToWorldScale);
			}
			
			// Takes over the ghost once the semaphore frees up; unlike refreshView, this path
			// plays no sound and does not call base.refreshView.
			if(!semaphoreGhost.isViewActive() && !amIActive)
			{
				amIActive = true;
			
				ghost = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL));

				ghost.transform.parent = PlayerView.transform;
				ghost.name = "GhostObject";

				semaphoreGhost.skillStarted();
			}
		}
		
		protected override void skillExpired(SkillBase sender)
		{
			// Only the instance that lent the ghost releases the semaphore and returns the object,
			// so a refused view never decrements the count.
			if(amIActive)
			{
				semaphoreGhost.skillExpired();
				GameObjectRepository.getInstance().returnObject(SkillPrefabLoader.getDefaultPrefabURI(this.Skill.SkillCode, SkillState.ONSNAIL), ghost);
			}
			amIActive = false;
			ghost = null;
			
			base.skillExpired(this.Skill);
		}
	}
}
