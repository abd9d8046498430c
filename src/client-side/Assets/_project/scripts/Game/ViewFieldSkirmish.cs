/*
 * Builds the view of one race lane. createFieldView stores the Field, places this object, spawns
 * the snail view through ViewPlayerSkirmish.createPlayerView and subscribes to two model events. A
 * skill that lands on the field or is added to the player then reaches createSkillView, which
 * attaches the view class mapped to the skill's code to a new child object. OnDestroy removes both
 * subscriptions again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

public class ViewFieldSkirmish : MonoBehaviour
{
	/// <summary>
	/// A skill code with no entry here gets no view at all, because createSkillView returns
	/// quietly.
	/// </summary>
	private static readonly Dictionary<int, Type> skillViewTypes = new Dictionary<int, Type>
	{
		{ 10, typeof(ChewingGumView) }, { 11, typeof(BombView) }, { 12, typeof(StoneSkinView) }, { 13, typeof(TurnBackView) },
		{ 20, typeof(HobbleView) }, { 21, typeof(HolySacrificeView) }, { 22, typeof(HulkView) }, { 23, typeof(InfectionView) },
		{ 24, typeof(SprintView) }, { 25, typeof(StunView) }, { 26, typeof(IntimidationView) }, { 27, typeof(AlcoholView) },
		{ 28, typeof(StopView) }, { 29, typeof(BlizzardView) }, { 30, typeof(FireView) }, { 31, typeof(PreparationView) },
		{ 32, typeof(TeleportView) }, { 33, typeof(LuckyView) }, { 34, typeof(EvocationView) }, { 35, typeof(SteroidView) },
		{ 36, typeof(SpellReflectView) }, { 37, typeof(GhostView) }, { 38, typeof(LassoView) }, { 39, typeof(RocketView) },
		{ 40, typeof(FlashbangView) }, { 70, typeof(IntimidationRevengeView) }, { 90, typeof(GeneralTrapView) }
	};

	private Field myField;
	private ViewPlayerSkirmish player_view;

	public Field MyField
	{
		get { return myField; }
	}

	public ViewPlayerSkirmish Player_view
	{
		get { return player_view; }
	}

	public void createFieldView(Field field, Vector3 startPos, Vector3 size)
	{
		myField = field;
		transform.position = startPos;
		player_view = ViewPlayerSkirmish.createPlayerView(field.MyPlayer, startPos, size);
		myField.OnSkillEnteredField += onSkillEnteredField;
		myField.MyPlayer.OnSkillAdded += onSkillAdded;
	}

	private void onSkillEnteredField(Field sender, SkillBase skill, float positionOnField)
	{
		createSkillView(skill, positionOnField, SkillState.ONFIELD);
	}

	private void onSkillAdded(Player sender, SkillBase skill)
	{
		// a trap that lay on the field has its view already
		if (skill.View == null)
		{
			// A skill held by the snail starts at the player's current position rather than at a
			// spot on the field.
			createSkillView(skill, sender.Position, SkillState.ONSNAIL);
		}
	}

	private void createSkillView(SkillBase skill, float positionOnField, SkillState state)
	{
		Type viewType;
		if (!skillViewTypes.TryGetValue(skill.SkillCode, out viewType))
		{
			return;
		}
		GameObject viewObject = new GameObject(viewType.Name);
		viewObject.transform.parent = transform;
		SkillViewBase view = (SkillViewBase)viewObject.AddComponent(viewType);
		// All three references are set before refreshView, which is the first call that can read
		// them.
		view.PlayerView = player_view;
		view.Field = myField;
		view.Skill = skill;
		view.refreshView(positionOnField, state);
	}

	void OnDestroy()
	{
		// This is null if createFieldView never ran, and then nothing was subscribed.
		if (myField != null)
		{
			myField.OnSkillEnteredField -= onSkillEnteredField;
			myField.MyPlayer.OnSkillAdded -= onSkillAdded;
		}
	}
}
