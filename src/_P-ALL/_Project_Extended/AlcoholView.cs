/*
 * Shows the alcohol skill on a player's snail. On activation the local owner's own snail switches
 * the field control into its poison mode, while any other snail shows its whirlwind child object
 * and plays that object's animation. It then plays the skill sound and sometimes a laugh. On
 * expiry it hides and stops the whirlwind and switches the poison mode off.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class AlcoholView : SkillViewBase 
	{
        Animation blur;
        private GameObject Whirlwind;

        protected override void skillActivated(AssemblyCSharp.Game.SkillBase sender)
		{
            Whirlwind = playerView.transform.FindChild("skill_poison_whirlwind_01").gameObject;

            blur = Whirlwind.GetComponent<Animation>();

            // With no owner set the whirlwind path is taken, since the first test fails.
            if (RaceSettings.getRaceSettingsInstance().Owner != null && this.playerView.Player.Id == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id)
				RaceController.getGlobalReference().GameGUI.FieldControll.setPoisonSkill(true);
			else
			{
                Whirlwind.SetActive(true);
				blur.Play();
			}

			AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
			audioClipRepository.playAudioSource(audioClipRepository.skill_alcohol, false, AudioType.EFFECTS);
			// The integer Range excludes its maximum, so laugh is 0 or 1 and the laugh plays on
			// about half of the owner's casts.
			int laugh = UnityEngine.Random.Range(0, 2);
			if (RaceSettings.getRaceSettingsInstance().Owner != null && sender.CastingPlayerId == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id && laugh == 0)
			{
				audioClipRepository.playAudioSource(audioClipRepository.race_laughter.getRandomElement(), false, AudioType.EFFECTS);
			}
			base.skillActivated(sender);
		}
		
		protected override void skillExpired(AssemblyCSharp.Game.SkillBase sender)
		{
            if (this.Whirlwind != null)
            {
                Whirlwind.SetActive(false);

                if (this.blur != null)
                {
                    blur.Stop();
                }
            }
            base.skillExpired(null);
            // This has no owner check, so the field's poison mode is switched off whenever any
            // alcohol view expires, even one that showed the whirlwind.
            RaceController.getGlobalReference().GameGUI.FieldControll.setPoisonSkill(false);
        }
		
		protected override void onUpdate ()
		{
        }
	}
}
