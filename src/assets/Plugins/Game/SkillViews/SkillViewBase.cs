/*
 * Base MonoBehaviour for the on-screen view of one skill. Assigning Skill links the skill back to
 * this view and subscribes to its activation and expiry events. Activation returns the borrowed
 * field object to the GameObjectRepository pool. Expiry also unsubscribes, clears the player's
 * active view when it is this one, and destroys the view's GameObject. refreshView borrows the
 * field object on first need and places it along the snail's z axis according to how far the skill
 * is ahead of the player.
 */
using UnityEngine;

using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class SkillViewBase : MonoBehaviour
	{
		protected GameObject fieldPrefab;
		protected ViewPlayerSkirmish playerView;
		private SkillBase skill;
		private Color glowColor = Color.white;

		public SkillBase Skill
		{
			get { return skill; }
			set
			{
				// Unsubscribing from the old skill first keeps a reassigned view from receiving
				// the events of two skills.
				unsubscribe();
				skill = value;
				if (skill != null)
				{
					skill.View = this;
					skill.OnSkillActivated += skillActivated;
					skill.OnSkillExpired += skillExpired;
				}
			}
		}

		public ViewPlayerSkirmish PlayerView
		{
			get { return playerView; }
			set { playerView = value; }
		}

		public Field Field { get; set; }

		public Color GlowColor
		{
			get { return glowColor; }
			set
			{
				glowColor = value;
				// The glow child is looked up on each set. With no field object yet, the colour is
				// only stored.
				Transform glow = fieldPrefab != null ? fieldPrefab.transform.FindChild("glow") : null;
				if (glow != null && glow.renderer != null)
				{
					glow.renderer.material.color = value;
				}
			}
		}

		public virtual void refreshView(float positionOnField, SkillState state)
		{
			InitFieldPrefab();
			setGameObjectWorldPosition(fieldPrefab, positionOnField);
		}

		public virtual void forceExpire()
		{
			// Runs the expiry path directly with a null sender, so the view is torn down without
			// the skill raising its event.
			skillExpired(null);
		}

		protected virtual void onUpdate()
		{
		}

		protected virtual void skillActivated(SkillBase sender)
		{
			returnFieldPrefab();
		}

		protected virtual void skillExpired(SkillBase sender)
		{
			returnFieldPrefab();
			unsubscribe();
			if (playerView != null && playerView.ActiveSkillView == this)
			{
				playerView.ActiveSkillView = null;
			}
			// Unity's overloaded comparison is false once this component is destroyed, so Destroy
			// is skipped for a view that is already gone.
			if (this != null)
			{
				Destroy(gameObject);
			}
		}

		protected void InitFieldPrefab()
		{
			if (fieldPrefab == null)
			{
				// The pool key comes from the skill's code and the ONFIELD state, and
				// returnFieldPrefab derives the same key, so skill must be set before the first
				// call.
				fieldPrefab = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(skill.SkillCode, SkillState.ONFIELD));
				fieldPrefab.SetActiveRecursively(true);
			}
		}

		protected void setGameObjectWorldPosition(GameObject go, float positionOnField)
		{
			if (go == null || playerView == null)
			{
				return;
			}
			Vector3 snail = playerView.transform.position;
			// Example: a skill at 12 with the player at 10 gives a distance of 2, so the object
			// sits 2 times MyModelToWorldScale ahead of the snail on z. A negative distance places
			// it behind.
			float distance = positionOnField - playerView.Player.Position;
			go.transform.position = new Vector3(snail.x, snail.y, snail.z + distance * ViewMapSkirmish.MyModelToWorldScale);
		}

		protected void setAsActiveSkill()
		{
			if (playerView != null)
			{
				playerView.ActiveSkillView = this;
			}
		}

		void Update()
		{
			// onUpdate runs only while a skill is assigned, so overrides can rely on skill being
			// set.
			if (skill != null)
			{
				onUpdate();
			}
		}

		private void returnFieldPrefab()
		{
			if (fieldPrefab != null)
			{
				GameObjectRepository.getInstance().returnObject(SkillPrefabLoader.getDefaultPrefabURI(skill.SkillCode, SkillState.ONFIELD), fieldPrefab);
				// Cleared so that a second return, such as activation followed by expiry, does
				// nothing.
				fieldPrefab = null;
			}
		}

		private void unsubscribe()
		{
			if (skill != null)
			{
				skill.OnSkillActivated -= skillActivated;
				skill.OnSkillExpired -= skillExpired;
			}
		}
	}
}
