/*
 * Attaches an on-snail evocation particle object, borrowed from the pool, to the player's snail at
 * refresh. Expiry only stops its emission and arms a 2 s countdown. After the countdown, onUpdate
 * returns the object to the pool and only then calls base expiry.
 */
using UnityEngine;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
    public class EvocationView : SkillViewBase
    {
        private GameObject goEvocation;

        private bool powerOff;
        private float timeToPowerOff;

        /// <summary>
        /// Setting powerOff false here also cancels any countdown left from an earlier expiry.
        /// </summary>
        public override void refreshView(float positionOnField, SkillState state)
        {
            this.powerOff = false;
            this.timeToPowerOff = 2.0f;

            this.goEvocation = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(Skill.SkillCode, SkillState.ONSNAIL));
            this.goEvocation.transform.parent = this.playerView.transform;
            this.goEvocation.transform.localPosition = new Vector3(0, 0, 0);
            this.goEvocation.name = "EvocationObject";
            this.goEvocation.particleEmitter.emit = true;
        }

        protected override void onUpdate()
        {
            if (this.powerOff)
            {
                this.timeToPowerOff -= Time.deltaTime;
                if (this.timeToPowerOff <= 0)
                {
                    GameObjectRepository.getInstance().returnObject(SkillPrefabLoader.getDefaultPrefabURI(Skill.SkillCode, SkillState.ONSNAIL), this.goEvocation);
                    this.goEvocation = null;

                    this.powerOff = false;
                    // The timer is rearmed at 1.0, while refreshView arms it at 2.0.
                    this.timeToPowerOff = 1.0f;

                    base.skillExpired(Skill);
                }
            }
        }

        protected override void skillExpired(AssemblyCSharp.Game.SkillBase sender)
        {
            // goEvocation exists only between refreshView and the end of the countdown, when
            // onUpdate nulls it.
            this.goEvocation.particleEmitter.emit = false;
            this.powerOff = true;
        }
    }
}
