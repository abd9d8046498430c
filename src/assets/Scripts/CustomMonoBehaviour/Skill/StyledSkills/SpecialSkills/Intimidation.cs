/*
 * Self-cast defense skill that answers attacks for a set number of pushes. Start records the owner
 * and its map and resets the push count, and each push counts down, expiring the skill below zero.
 * When it fights an offense skill that is not of REVENGE style, it publishes a fresh copy of
 * debuffToApply, cast by the owner, instantly against the attacking skill's caster.
 */
namespace AssemblyCSharp.Game
{
    /// <summary>
    /// Regi neve: Satan.
    /// Konstruktorban meg kell hivni a(z) debuffToApply property-t.
    /// </summary>
    public class Intimidation : SkillBase
    {
        /// <summary>
        /// Must be set through DebuffToApply before a qualifying fight. Copies share the same
        /// instance, and each fight clones it again.
        /// </summary>
        private SkillBase debuffToApply;
        private Player player;
        private Map map;

        public Intimidation()
        {
            this.type = SkillType.DEFENSE;
            this.style = SkillStyle.SPECIAL;

            this.DurationType = SkillDurationType.PUSH_BASED;
            // The count is decremented before the below-zero check, so 50 expires on the 51st
            // push.
            this.originalDurationPush = 50;

            this.cooldown = 8;
            this.canCastSelf = true;
            this.canCastOther = false;
            this.canBroadcast = false;
        }

        public SkillBase DebuffToApply
        {
            set
            {
                debuffToApply = value;
            }
        }

        public override SkillBase createCopy()
        {
            return new Intimidation
            {
                DebuffToApply = debuffToApply,
                Type = type,
                Style = style,
                DurationType = DurationType,
                CanCastSelf = canCastSelf,
                CanBroadcast = canBroadcast,
                CanCastOther = CanCastOther,
                DurationOnField = durationOnField,
                Cooldown = cooldown,
                GlobalCooldown = globalCooldown,
                DurationPush = durationPush,
                SkillCharge = skillCharge,
                OriginalDurationPush = originalDurationPush,
                SkillCode = skillCode,
            };
        }

        protected override void ExecuteOnStartOverload(Player player)
        {
            base.ExecuteOnStartOverload(player);
            this.durationPush = this.originalDurationPush;
            map = player.Map;
            this.player = player;
        }

        protected override void ExecuteOnPushOverload(Player p)
        {
            base.ExecuteOnPushOverload(p);
            this.durationPush--;

            if(this.durationPush < 0)
            {
                this.Expire();
            }
        }

        protected override void FightOverload(SkillBase otherSkill)
        {
            // Offense skills of REVENGE style, such as Intimidation_Revenge, get no reply.
            if(otherSkill.Type == SkillType.OFFENSE && otherSkill.Style != SkillStyle.REVENGE)
            {
                SkillBase skillApp = debuffToApply.createCopy();
                // Marks the owner as caster of the clone before publishing.
                skillApp.CastingPlayerId = this.player.Id;
                this.map.PublishInstant(skillApp, this.player.Id, otherSkill.CastingPlayerId);
            }
        }

        protected override void ExecuteTimeOverload(Player player, float dt)
        {
            base.ExecuteTimeOverload(player, dt);
        }
        
    }
}
