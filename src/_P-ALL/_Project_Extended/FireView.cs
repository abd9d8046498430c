/*
 * Shows a fire pickup on the field that moves onto the snail when triggered. refreshView finds
 * three emitters in the field prefab, moves the on-snail emitter under the player view, places the
 * prefab and starts a looping fire sound. The first onUpdate clears all three and starts the field
 * fire and glow. Activation swaps field fire for on-snail fire. Expiry stops all three, moves the
 * on-snail emitter back, ends the loop, then runs base activation and expiry together.
 */
using UnityEngine;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
    public class FireView : SkillViewBase
    {
        private GameObject goFire;

        private ParticleEmitter peFireOnSnail;
        private ParticleEmitter peFireOnField;
        private ParticleEmitter peGlow;

        private AudioClipRepository acr;

        protected override void skillActivated(AssemblyCSharp.Game.SkillBase sender)
        {
            this.peFireOnField.emit = false;
            this.peFireOnSnail.emit = true;
        }

        protected override void skillExpired(AssemblyCSharp.Game.SkillBase sender)
        {
			InitFieldPrefab();

			if (this.peFireOnSnail != null){
				this.peFireOnSnail.emit = false;
				// Moving the emitter back under the field prefab undoes the re-parenting done in
				// refreshView.
				this.peFireOnSnail.transform.parent = this.fieldPrefab.transform;
			}
            if (this.peFireOnField != null)
				this.peFireOnField.emit = false;
            if (this.peGlow != null)
                this.peGlow.emit = false;
			
			// Ends the loop that refreshView started with putOnLoop.
			this.acr.removeFromLoop(this.acr.skill_fire, true);
			
			// Base activation is deferred to this point rather than run in skillActivated, and is
			// immediately followed by base expiry.
			base.skillActivated(sender);
            base.skillExpired(sender);
        }

        private bool firstUpdate = true;

        protected override void onUpdate()
        {
            if (this.firstUpdate)
            {
                firstUpdate = false;
                this.GlowColor = Color.white;
                // refreshView has already parented this emitter to the player view, so the zero
                // local position puts it at the snail's origin.
                this.peFireOnSnail.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                this.peFireOnField.ClearParticles();
                this.peFireOnSnail.ClearParticles();
                this.peGlow.ClearParticles();
                this.peFireOnField.emit = true;
                this.peGlow.emit = true;
            }
        }

        public override void refreshView(float positionOnField, SkillState state)
        {
			InitFieldPrefab();
            
			this.goFire = this.fieldPrefab;
			
            this.peFireOnSnail = this.goFire.transform.FindChild("skill_fire_onsnail_01").particleEmitter;
            this.peFireOnField = this.goFire.transform.FindChild("skill_fire_onfield_01").particleEmitter;
			this.peGlow = this.goFire.transform.FindChild("glow").particleEmitter;
			
			// From here on the on-snail emitter moves with the player's snail rather than with the
			// field prefab.
			this.peFireOnSnail.transform.parent = playerView.transform;
			
			this.peFireOnField.emit = false;
            this.peGlow.emit = false;
			
			this.peFireOnSnail.ClearParticles();
            this.peGlow.ClearParticles();

            fieldPrefab.renderer.enabled = true;
            setGameObjectWorldPosition(fieldPrefab, positionOnField);

            // This is the same glow child as peGlow, so its emission ends up on here despite the
            // emit = false above. It stays on until the first onUpdate clears and re-enables it.
            ParticleEmitter peGlowPowerup = this.fieldPrefab.transform.FindChild("glow").GetComponent<ParticleEmitter>();
            peGlowPowerup.emit = false;
            peGlowPowerup.emit = true;
            
            this.acr = AudioClipRepository.getInstance();
            this.acr.putOnLoop(this.acr.skill_fire, true, AudioType.EFFECTS);
        }
	}
}
