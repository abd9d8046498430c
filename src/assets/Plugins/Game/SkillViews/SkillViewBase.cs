using UnityEngine;

using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	/// <summary>
	/// Base of the per-skill views (one GameObject per cast skill, made by ViewFieldSkirmish). It hooks the skill's
	/// activated and expired events, lends the skill's field prefab from the GameObjectRepository and places it at a
	/// position on the field, and destroys itself when the skill is over.
	/// </summary>
	public class SkillViewBase : MonoBehaviour
	{
		/// <summary>The skill's prefab on the field (lent from the GameObjectRepository), while it is there.</summary>
		protected GameObject fieldPrefab;

		/// <summary>The view of the snail whose field the skill is on.</summary>
		protected ViewPlayerSkirmish playerView;

		private SkillBase skill;
		private Field field;
		private Color glowColor = Color.white;

		/// <summary>The skill shown; setting it hooks its events and makes this its View.</summary>
		public SkillBase Skill
		{
			get { return skill; }
			set
			{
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

		/// <summary>The view of the snail whose field the skill is on.</summary>
		public ViewPlayerSkirmish PlayerView
		{
			get { return playerView; }
			set { playerView = value; }
		}

		/// <summary>The field (model) the skill is on.</summary>
		public Field Field
		{
			get { return field; }
			set { field = value; }
		}

		/// <summary>The colour of the field prefab's glow (its child "glow").</summary>
		public Color GlowColor
		{
			get { return glowColor; }
			set
			{
				glowColor = value;
				Transform glow = fieldPrefab != null ? fieldPrefab.transform.FindChild("glow") : null;
				if (glow != null && glow.renderer != null)
				{
					glow.renderer.material.color = value;
				}
			}
		}

		/// <summary>
		/// Shows the skill: on the field, its field prefab at positionOnField; on the snail, nothing more here
		/// (the subclasses show their own effects).
		/// </summary>
		public virtual void refreshView(float positionOnField, SkillState state)
		{
			if (state == SkillState.ONFIELD)
			{
				InitFieldPrefab();
				setGameObjectWorldPosition(fieldPrefab, positionOnField);
			}
		}

		/// <summary>Ends the view at once, whatever it was showing.</summary>
		public virtual void forceExpire()
		{
			skillExpired(null);
		}

		/// <summary>Called every frame while the view lives.</summary>
		protected virtual void onUpdate()
		{
		}

		/// <summary>The snail took the skill: the prefab leaves the field.</summary>
		protected virtual void skillActivated(SkillBase sender)
		{
			returnFieldPrefab();
		}

		/// <summary>The skill is over: the prefab goes back to the pool and the view is destroyed.</summary>
		protected virtual void skillExpired(SkillBase sender)
		{
			returnFieldPrefab();
			unsubscribe();
			if (playerView != null && playerView.ActiveSkillView == this)
			{
				playerView.ActiveSkillView = null;
			}
			if (this != null)
			{
				Destroy(gameObject);
			}
		}

		/// <summary>Lends the skill's field prefab from the repository, unless the view holds one already.</summary>
		protected void InitFieldPrefab()
		{
			if (fieldPrefab == null)
			{
				fieldPrefab = GameObjectRepository.getInstance().lendObject(SkillPrefabLoader.getDefaultPrefabURI(skill.SkillCode, SkillState.ONFIELD));
				fieldPrefab.SetActiveRecursively(true);
			}
		}

		/// <summary>Puts go on this snail's lane at the world point of positionOnField (a field position).</summary>
		protected void setGameObjectWorldPosition(GameObject go, float positionOnField)
		{
			if (go == null || playerView == null)
			{
				return;
			}
			Vector3 snail = playerView.transform.position;
			float distance = positionOnField - playerView.Player.Position;
			go.transform.position = new Vector3(snail.x, snail.y, snail.z + distance * ViewMapSkirmish.MyModelToWorldScale);
		}

		/// <summary>Makes this the snail's active skill view (the one its other views look at).</summary>
		protected void setAsActiveSkill()
		{
			if (playerView != null)
			{
				playerView.ActiveSkillView = this;
			}
		}

		void Update()
		{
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
