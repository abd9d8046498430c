/*
 * Shows a bomb that spins on the field until it goes off. Activation hides the bomb and its spark,
 * triggers the player's explosion animation, and emits explosion and dust particles. It also plays
 * sounds and shakes the main camera when the hit snail is the owner's. After a 4 s countdown
 * onUpdate returns the prefab to the pool, destroys this view and drops the player's reference to
 * it. A bomb that expires without going off is cleaned up at once by skillExpired instead.
 */
using UnityEngine;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class BombView : SkillViewBase
	{

        private GameObject explosion;
        private GameObject explosionDust;

        private ParticleEmitter peExplosion;
        private ParticleEmitter peExplosionDust;

        private ParticleEmitter bombSpark;

        private float explosionTime;
        private float explosionTimeOriginal = 4.0f;
        private bool startTime;

        /// <summary>
        /// Decides who cleans up: skillExpired does it only when the bomb never went off, and
        /// onUpdate's timer does it otherwise.
        /// </summary>
        private bool isActivated = false;

        protected override void skillActivated(AssemblyCSharp.Game.SkillBase sender)
        {
            this.isActivated = true;

            // Only the bomb's own renderer and spark are hidden; the explosion children under the
            // same prefab are switched on just below.
            fieldPrefab.renderer.enabled = false;
            this.fieldPrefab.transform.FindChild("bomb_spark_01").active = false;
			this.playerView.AnimateOnBombExplosion(sender);
            this.explosion = fieldPrefab.transform.FindChild("bomb_explosion_01").gameObject;
            this.explosion.active = true;
            this.peExplosion = explosion.GetComponent<ParticleEmitter>();
            this.peExplosion.Emit();
            this.explosionDust = fieldPrefab.transform.FindChild("bomb_explosion_01_smoke").gameObject;
            this.explosionDust.active = true;
            this.peExplosionDust = explosionDust.GetComponent<ParticleEmitter>();
            this.peExplosionDust.Emit();

            AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
            audioClipRepository.playAudioSource(audioClipRepository.skill_bomb, false, AudioType.EFFECTS);
            int laugh = UnityEngine.Random.Range(0, 2);
            if (RaceSettings.getRaceSettingsInstance().Owner != null && sender.CastingPlayerId == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id && laugh == 0)
            {
                audioClipRepository.playAudioSource(audioClipRepository.race_laughter.getRandomElement(), false, AudioType.EFFECTS);
            }

			// The shake applies only when the snail this view belongs to is the local owner's.
			if(RaceSettings.getRaceSettingsInstance().Owner != null && this.playerView.Player.Id == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id)
			{
				GameObject mainCamera  = GameObject.Find("Main Camera");
				mainCamera.GetComponent<ShakeCameraScript>().startShake();
			}


            // Starts the count in onUpdate; explosionTime is 0 at this point on first use, and
            // onUpdate zeroes it again when the count finishes.
            this.startTime = true;
        }
		
		protected override void skillExpired(SkillBase sender)
        {
            if ((this.fieldPrefab != null) && !this.isActivated)
            {
                GameObjectRepository.getInstance().returnObject(SkillPrefabLoader.getDefaultPrefabURI(Skill.SkillCode, SkillState.ONFIELD), this.fieldPrefab);
                Destroy(this.gameObject);
                this.fieldPrefab = null;
            }
		}

        protected override void onUpdate ()
        {
            //This can only be rotated around the fieldPrefab, not the playerView
            if (this.fieldPrefab != null)
            {
                // The angle scales with deltaTime, so the spin rate does not depend on frame rate.
                this.fieldPrefab.transform.RotateAround(new Vector3(0, 1, 0), Mathf.PI * Time.deltaTime);
            }
            if (startTime)
            {
                this.explosionTime += Time.deltaTime;
                // At 30 fps, about 120 frames pass before explosionTime exceeds 4.0.
                if (this.explosionTime > this.explosionTimeOriginal)
                {
                    this.explosionTime = 0;
                    this.startTime = false;
                    // fieldPrefab is nulled after it is returned, so the rotation step skips it
                    // and the prefab goes back to the pool only once.
                    if (this.fieldPrefab != null)
                    {
                        GameObjectRepository.getInstance().returnObject(SkillPrefabLoader.getDefaultPrefabURI(Skill.SkillCode, SkillState.ONFIELD), this.fieldPrefab);
                        this.fieldPrefab = null;
                    }
                    Destroy(this.gameObject);
                    // The reference is cleared only if it still points at this view, so a newer
                    // skill view on the same player is kept.
                    if (this.playerView.ActiveSkillView == this)
                    {
                        this.playerView.ActiveSkillView = null;
                    }
                }
            }
        }
    }
}
