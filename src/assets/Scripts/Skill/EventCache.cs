/*
 * Lazily created MonoBehaviour that queues skill-entered-field notifications and delivers them in
 * LateUpdate. Callers enqueue a field, a skill and a position. Each LateUpdate drains the queue in
 * arrival order, calling the field's delayedOnSkillEnteredField.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp.Game
{
    // the fields' OnSkillEnteredField events, held back from the model's step to the end of the frame
    public class EventCache : MonoBehaviour
    {
        private struct SkillEnteredField
        {
            public Field field;
            public SkillBase skill;
            public float position;
        }

        private static EventCache instance;
        private Queue<SkillEnteredField> onSkillEnteredField_Parameters = new Queue<SkillEnteredField>();

        public static EventCache Instance
        {
            get
            {
                if (instance == null)
                {
                    // First access creates a holder object that is kept across scene loads, so
                    // queued notifications survive a level change.
                    GameObject holder = new GameObject("EventCache");
                    DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<EventCache>();
                }
                return instance;
            }
        }

        public void addToOnSkillEnteredField_Parameters(Field field, SkillBase skill, float position)
        {
            onSkillEnteredField_Parameters.Enqueue(new SkillEnteredField { field = field, skill = skill, position = position });
        }

        private void LateUpdate()
        {
            // Because Count is rechecked on every pass, notifications enqueued by a handler during
            // the drain are delivered in the same loop.
            while (onSkillEnteredField_Parameters.Count > 0)
            {
                SkillEnteredField parameters = onSkillEnteredField_Parameters.Dequeue();
                parameters.field.delayedOnSkillEnteredField(parameters.skill, parameters.position);
            }
        }
    }
}
