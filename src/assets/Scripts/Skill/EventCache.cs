using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp.Game
{
	/// <summary>
	/// Holds back the events the race model raises in the middle of its step and raises them once the frame's
	/// updates are done: a skill that entered a field (Field.AddSkill, Field.AddSkillTrap) reaches the field's
	/// OnSkillEnteredField listeners (the views) through Field.delayedOnSkillEnteredField in this frame's LateUpdate,
	/// in the order the skills came. Made on first use; it lives across scene loads.
	/// </summary>
	public class EventCache : MonoBehaviour
	{
		/// <summary>
		/// The arguments of one held-back OnSkillEnteredField event.
		/// </summary>
		private struct SkillEnteredField
		{
			public Field field;
			public SkillBase skill;
			public float position;
		}

		private static EventCache instance;

		private Queue<SkillEnteredField> onSkillEnteredField_Parameters = new Queue<SkillEnteredField>();

		/// <summary>
		/// The one cache; made, on a GameObject of its own, the first time it is asked for.
		/// </summary>
		public static EventCache Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject holder = new GameObject("EventCache");
					DontDestroyOnLoad(holder);
					instance = holder.AddComponent<EventCache>();
				}
				return instance;
			}
		}

		/// <summary>
		/// Keeps an OnSkillEnteredField event of the field until the end of the frame.
		/// </summary>
		/// <param name="field">The field the skill entered.</param>
		/// <param name="skill">The skill.</param>
		/// <param name="position">Where on the field it lies.</param>
		public void addToOnSkillEnteredField_Parameters(Field field, SkillBase skill, float position)
		{
			onSkillEnteredField_Parameters.Enqueue(new SkillEnteredField { field = field, skill = skill, position = position });
		}

		private void LateUpdate()
		{
			while (onSkillEnteredField_Parameters.Count > 0)
			{
				SkillEnteredField parameters = onSkillEnteredField_Parameters.Dequeue();
				parameters.field.delayedOnSkillEnteredField(parameters.skill, parameters.position);
			}
		}
	}
}
