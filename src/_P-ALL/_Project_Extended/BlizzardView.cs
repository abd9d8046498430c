/*
 * Shows a blizzard cloud over a field position. refreshView places the prefab with its three
 * emitters off, and the first onUpdate lifts it to a fixed height, clears it and starts emitting.
 * Activation shows the console blizzard screen for a non-AI local player. Expiry stops the
 * emitters and starts a countdown in onUpdate; base activation and expiry run only after that
 * countdown ends. A static semaphore shared by every blizzard view keeps the screen up until the
 * last counted view expires.
 */
using UnityEngine;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
    public class BlizzardView : SkillViewBase
    {
        private GameObject goBlizzard;
        private GameObject goChild;
        private ParticleEmitter peCloud;
        private ParticleEmitter peSnow;
        private ParticleEmitter peSump;
        
        private bool powerOff;
        private float timeToPowerOff;

        /// <summary>
        /// Static, so one counter serves all BlizzardView instances. amIActive records whether this
        /// instance counted itself in, so each view decrements at most once.
        /// </summary>
        private static SkillSemaphore semaphore = new SkillSemaphore();
        private bool amIActive;
        
        
        
        /// <summary>
        /// The emitters are turned off here and only turned on in the first onUpdate, after the
        /// prefab has been lifted to its height. The 1.5 s set here is the delay between expiry and
        /// the base calls.
        /// </summary>
        public override void refreshView(float positionOnField, SkillState state)
        {
			InitFieldPrefab();
            goBlizzard = this.fieldPrefab.gameObject;
            goChild = goBlizzard.transform.FindChild("Blizzard").gameObject;

            peCloud = this.goChild.particleEmitter;
            peSnow = this.goChild.transform.FindChild("blizzard_snowflakes_02").particleEmitter;
            peSump = this.goChild.transform.FindChild("blizzard_snowflakes_03").particleEmitter;
            
            this.peCloud.emit = false;
            this.peSnow.emit = false;
            this.peSump.emit = false;

            setGameObjectWorldPosition(goBlizzard, positionOnField);

            this.powerOff = false;
            this.timeToPowerOff = 1.5f;
        }

        protected override void skillActivated(AssemblyCSharp.Game.SkillBase sender)
        {
            // Only when Field.MyPlayer has no AI instance is the screen shown and counted;
            // otherwise amIActive stays false and expiry leaves the semaphore alone.
            if (Field.MyPlayer.AI_Instance == null)
            {
                RaceController.getGlobalReference().GameGUI.ConsoleControll.setBlizzardSkillScreen(true);
                semaphore.skillStarted();
                amIActive = true;
            }

            AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
            audioClipRepository.playAudioSource(audioClipRepository.skill_blizzard, false, AudioType.EFFECTS);
            int laugh = UnityEngine.Random.Range(0, 2);
            if (RaceSettings.getRaceSettingsInstance().Owner != null && sender.CastingPlayerId == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id && laugh == 0)
            {
                audioClipRepository.playAudioSource(audioClipRepository.race_laughter.getRandomElement(), false, AudioType.EFFECTS);
            }
        }

        protected override void skillExpired(SkillBase sender)
        {
            this.peCloud.emit = false;
            this.peSnow.emit = false;
            this.peSump.emit = false;

            this.powerOff = true;
            if (amIActive)
            {
                amIActive = false;
                semaphore.skillExpired();
                // The screen stays up while another blizzard view is still counted.
                if (!semaphore.isViewActive())
                {
                    RaceController.getGlobalReference().GameGUI.ConsoleControll.setBlizzardSkillScreen(false);
                }
            }

            this.powerOff = true;
        }

        private bool firstUpdate = true;

        protected override void onUpdate()
        {
            // firstUpdate is set only when the object is created. refreshView does not reset it,
            // so a second refresh does not rerun this block.
            if (this.firstUpdate)
            {
                firstUpdate = false;
                this.goBlizzard.transform.position = new Vector3(
                    fieldPrefab.transform.position.x,
                    6.55f,
                    fieldPrefab.transform.position.z);

                this.peCloud.ClearParticles();
                this.peSnow.ClearParticles();
                this.peSump.ClearParticles();

                this.peCloud.emit = true;
                this.peSnow.emit = true;
                this.peSump.emit = true;
            }

            // The emitters are already off, so the remaining snow plays out during this wait. At
            // 60 fps deltaTime is about 0.0167, so 1.5 s takes about 90 frames. The timer is then
            // rearmed at 1.0 s, not at the 1.5 s that refreshView sets.
            if (this.powerOff)
            {
                this.timeToPowerOff -= Time.deltaTime;
                if (this.timeToPowerOff <= 0)
                {
                    this.powerOff = false;
                    this.timeToPowerOff = 1.0f;

                    base.skillActivated(Skill);
                    base.skillExpired(this.Skill);
                }
            }
        }
	}
}
