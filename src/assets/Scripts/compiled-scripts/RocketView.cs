using UnityEngine;

namespace AssemblyCSharp{
	public class RocketView: SkillViewBase {
	
		private	GameObject goRoot = null;
		private GameObject goRocket = null;
		
		// Power the skill off
		private bool powerOff;
		
		private bool openAnimationDone;
		
		// Time until the skill really is off
		private float timeToPowerOff;

		private float openAnimationTime;
		
		public RocketView() {}
		
		
		public override void refreshView (float positionOnField, Reference.SkillState state)
		{
			powerOff = false;
			openAnimationDone = false;
			openAnimationTime = 1.0f;
			// A zero delay means cleanup runs on the first onUpdate after skillExpired.
			timeToPowerOff = 0.0f;
			
			goRoot = GameObjectRepository.getInstance().lendObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONSNAIL));
			goRoot.name = "RocketObject";
			
			goRocket = goRoot.transform.FindChild("Rocket").gameObject;

			// set the rotaion like the snails rotation
			goRoot.transform.rotation = base.PlayerView.transform.rotation;
			
			// smooth the view....
			playerView.SmoothMax = new Vector3(0, 1.5f, 0);
			// The smoothing stays active until cleanup in onUpdate switches it off.
			playerView.SmoothDuration = 1.0f;
			playerView.SmoothActive = true;
			

			// set it in the right position
			goRoot.transform.parent = playerView.transform;
			goRocket.transform.localPosition = new Vector3(0,0,0);
			
			goRoot.transform.localPosition = new Vector3(0,0, -0.18f);		
			
			goRoot.transform.localScale = new Vector3(5,5,5);
			
			goRocket.animation.Play("rocket_open");
			openAnimationDone = false;
			
			AudioClipRepository audioClips = AudioClipRepository.getInstance();
			audioClips.playAudioSource(audioClips.skill_rocket, false, AudioType.EFFECTS);

			EndscreenController currentController = MenuHandler.GetInstance().currentEndScreenController;
			// There may be no end-screen controller. When there is one, its defense button is
			// hidden and made unclickable while the rocket is shown.
			if(currentController != null) {
				currentController.defenseButtonView.renderer.enabled = false;
				currentController.defenseButton.ButtonState = ButtonState.Disabled;
				currentController.defenseButton.clickable = false;
			}

			// play the rocket animation, because no other skill animation can be played when the skill is activated.
			playerView.PlayAnimation = false;
			playerView.animation.CrossFade("rocket");
		}
		
		protected override void onUpdate ()
		{
			openAnimationTime -= Time.deltaTime;
			// rocket_fly starts only once the 1-second minimum has passed and rocket_open has
			// stopped. The flag keeps rocket_fly from restarting on later frames.
			if (!openAnimationDone && openAnimationTime <= 0.0f && !goRocket.animation.IsPlaying("rocket_open"))
			{
				// animation is done
				openAnimationDone = true;
				openAnimationTime = 1.0f;
				goRocket.animation.Play("rocket_fly");
			}
			
			if (powerOff){
				this.timeToPowerOff -= Time.deltaTime;
				
				// goRocket is cleared here, so this block must run only once per refresh; powerOff
				// is reset right after.
				if (this.timeToPowerOff <= 0.0f){
					
					// stop animation
					goRocket.animation.Stop("rocket_fly");

					// Return the Object back to the Repository
					GameObjectRepository.getInstance().returnObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONSNAIL), goRoot);
					goRocket = null;
					
					
					this.powerOff = false;
					this.timeToPowerOff = 1.0f;
					// The base is told of the expiry before the player's own animation and
					// smoothing are restored.
					base.skillExpired(base.Skill);
					
					// now that the skill is expired, play the normal animation again
					playerView.PlayAnimation = true;
					
					playerView.SmoothActive = false;
				}
			}
		}

		/// <summary>
		/// Expiry only raises the flag. Cleanup happens in onUpdate once the delay has run out.
		/// </summary>
		protected override void skillExpired (Game.SkillBase sender)
		{
			powerOff = true;			
		}

	}
}
