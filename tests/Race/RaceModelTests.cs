/*
 * Builds a race as the tournament does and steps it at a fixed 1/30 s through CreateGame.StepTime,
 * checking the model directly without clicks or a scene. The tests cover movement from pumping,
 * skills fired by the player or an AI, traps laid on fields, defence, cooldowns, charges saved
 * with the snail, rewards and the finishing order. Race puts the human in field 1 and the enemies
 * in fields 2 onward in the order given, so PlayerOf reads players by those ids. LayTrap places a
 * trap as a caster's would land, so effects can be tested without waiting for a skill's flight.
 * Charge tests save "Me" first and read the charges back through Skills.loadAllSnailSkills.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Tests.Race
{
	/// <summary>
	/// The race model as the tournament race builds it (CreateGame, as RaceController hands it its arguments) and
	/// steps it (CreateGame.StepTime): pumping, skills, traps, defence, the AI and the finish, then the rules under them.
	/// </summary>
	public class RaceModelTests : Tests.Save.SaveTest
	{
		/// <summary>
		/// Every step is one 30 fps frame.
		/// </summary>
		const float Dt = 1f / 30f;
		const float NoPumping = 0.0001f; // a Pumper that pumps once in 10000 s

		readonly ITestOutputHelper log;

		public RaceModelTests(ITestOutputHelper log)
		{
			this.log = log;
			// A fixed seed makes any use of UnityEngine.Random in the race repeat from run to run.
			UnityEngine.Random.seed = 5;
		}

		/// <summary>
		/// Speed, strength and dexterity are all 1, so snails differ only in skills, pumping and AI
		/// settings.
		/// </summary>
		static Snails Snail(string name, params int[] skills)
		{
			Snails snail = new Snails { Name = name };
			snail.SnailAttributes.Speed = 1;
			snail.SnailAttributes.Strength = 1;
			snail.SnailAttributes.Dexterity = 1;
			foreach (int code in skills)
				snail.SnailSkills.Add(new Skills(name, code, 1, -1));
			return snail;
		}

		/// <summary>"Me" with one skill of three charges, saved as the menu saves the player's snail.</summary>
		static Snails SavedWithThreeCharges(int code)
		{
			// The saved charge of 3 is what later tests read back after each fire.
			Snails mine = Snail("Me", code);
			mine.SnailSkills[0].SkillCharge = 3;
			mine.PartCodes = new[] { 1, 1, 1, 0, 0 };
			mine.SaveMeFull();
			return mine;
		}

		/// <summary>An AI as RaceController builds it from a tournament's AIInfo; by default it does nothing.</summary>
		static SnailAI Ai(bool skills = false, bool defense = false, bool arcade = false, Mentality mentality = Mentality.BALSZ, int[] targets = null)
		{
			// Only enableAIActions is always on; skills, defence and arcade mode are off unless
			// asked for, and targets default to 60, 30 and 10.
			AIProperties properties = new AIProperties
			{
				mentality = mentality, skillUsePreference = new[] { 40, 30, 30 }, targetSelectPreference = targets ?? new[] { 60, 30, 10 },
				reakcionTimeMin = 200, reakcionTimeMax = 400, reakcionTimeMeanwhileDefense = 300, lostPumpByDefensePercent = 10,
				enableAIActions = true, enableSkillUse = skills, enableDefense = defense, enableArcadeMode = arcade,
				arcadeDistance = 20, arcadeDifficulity = 1, arcadeMinimumSpeedForce = 5, timeToWait = 0
			};
			return new AIBuilder(properties).buildAI();
		}

		/// <summary>The human (field 1) against the enemies, 750 long, skills 50 ahead, no countdown, no start cooldown.</summary>
		static CreateGame Race(Snails me, Snails[] enemies, SnailAI[] ais, float myPumping = NoPumping, float enemyPumping = NoPumping,
		                       float startCooldown = 0)
		{
			new GameObject("RaceSettings").AddComponent<RaceSettings>(); // as RaceController adds one for each race
			float[] enemyPump = enemies.Select(e => enemyPumping).ToArray();
			// The final list gives the star positions that the rewards test finds at 200, 400 and
			// 600.
			CreateGame game = new CreateGame(myPumping, myPumping, new Statistics(), me, enemies.ToList(), ais.ToList(), 35, 35, 1, 15, 0.1f,
				1, 1, 1, enemies.Length + 1, 750, 50, 1, startCooldown, true, enemyPump, enemyPump, 0, 12, 3, 5,
				new List<float> { 200, 400, 600 });
			// Settings are applied once, after construction and before the first step.
			game.createGameSettings();
			return game;
		}

		static Player PlayerOf(CreateGame game, int id)
		{
			return game.MyMap.GetField(id).MyPlayer;
		}

		static void Step(CreateGame game, float seconds)
		{
			// Runs whole steps until the sum reaches the time asked for: 0.5 s is 15 steps, or 16
			// if float rounding leaves the sum just short.
			for (float t = 0; t < seconds; t += Dt)
				game.StepTime(Dt);
		}

		/// <summary>A trap as a caster's GeneralTrap lands it: decoded, with the caster's attributes, on the target's field.</summary>
		static SkillBase LayTrap(CreateGame game, int code, int casterId, int targetId, float position)
		{
			// A copy of the level-1 decode is used, so the trap's parameters come from the
			// caster's current attributes and are not shared.
			SkillBase trap = SkillCode.Decode(code, 1).createCopy();
			trap.setParameters(PlayerOf(game, casterId).CurrentAttributes);
			trap.CastingPlayerId = casterId;
			game.MyMap.PublishTrap(trap, casterId, targetId, position);
			return trap;
		}

		[Fact]
		public void ARaceAgainstThreeAIsEndsWithEverySnailPlaced()
		{
			Snails[] enemies = { Snail("Sticky", 28, 12, 10), Snail("Frosty", 25, 24, 11), Snail("Slimy", 10, 36, 38) };
			CreateGame game = Race(Snail("Me", 24, 25), enemies, new[] { Ai(true, true, true), Ai(true, true, true), Ai(true, true, true) }, 8, 8);

			// The 300 s bound ends the loop even if the race never finishes, so the asserts fail
			// instead of hanging.
			while (!game.MyMap.CheckEndCondition() && game.MyMap.ElapsedTime < 300)
				game.StepTime(Dt);

			List<Player> players = game.MyMap.GetFieldList().Select(f => f.MyPlayer).ToList();
			foreach (Player p in players.OrderBy(p => p.GetRacePosition()))
				log.WriteLine("place {0}: player {1}, {2} ms, {3} skills", p.GetRacePosition(), p.Id, p.Statistics.getItem("race_time"), p.Statistics.getItem("race_number_of_skills_used"));
			// Every snail must be placed, at or past 750, with places 1 to 4 each used once, and
			// race_time must not decrease with place.
			Assert.True(players.All(p => p.FinishedTheRace && p.Position >= 750));
			Assert.Equal(new[] { 1, 2, 3, 4 }, players.Select(p => p.GetRacePosition()).OrderBy(x => x));
			List<int> times = players.OrderBy(p => p.GetRacePosition()).Select(p => p.Statistics.getItem("race_time")).ToList();
			Assert.Equal(times.OrderBy(t => t), times);
			Assert.All(players, p => Assert.Equal(p.GetRacePosition(), p.Statistics.getItem("race_position")));
		}

		[Fact]
		public void PumpingAddsToThePushAndMovesTheSnailAheadOfItsTwin()
		{
			CreateGame game = Race(Snail("Me"), new[] { Snail("Twin") }, new[] { Ai() });
			Player me = PlayerOf(game, 1), twin = PlayerOf(game, 2);

			// One pump per frame for 300 frames is 10 s of steady pumping against a twin that does
			// not pump.
			for (int frame = 0; frame < 300; frame++)
			{
				me.Pump();
				game.StepTime(Dt);
			}

			Assert.True(me.TotalPushForce > twin.TotalPushForce + 10, me.TotalPushForce + " vs " + twin.TotalPushForce);
			Assert.True(me.Position > twin.Position + 20, me.Position + " vs " + twin.Position);
		}

		[Fact]
		public void AStopFiredAtATargetLandsBeforeItAndHoldsItBehindItsTwin()
		{
			CreateGame game = Race(Snail("Me", 28), new[] { Snail("Target"), Snail("Twin") }, new[] { Ai(), Ai() });
			Player me = PlayerOf(game, 1), target = PlayerOf(game, 2), twin = PlayerOf(game, 3);
			Step(game, 0.5f);

			// Skill 28 first flies as a GeneralTrap placed 50 ahead of the target, and after 1.1 s
			// it has become a Stop on that field.
			me.Fire(28, target.Id);

			SkillPosition flying = game.MyMap.GetField(target.Id).Skills.Single();
			Assert.IsType<GeneralTrap>(flying.skill);
			Assert.Equal(target.Position + 50, flying.position, 3);
			Step(game, 1.1f);
			Assert.IsType<Stop>(game.MyMap.GetField(target.Id).Skills.Single().skill);
			Step(game, 6);
			// After 6 more seconds the stopped target trails its identical twin by over 10, while
			// the twin's field stays empty.
			Assert.True(target.Position < twin.Position - 10, target.Position + " vs " + twin.Position);
			Assert.Empty(game.MyMap.GetField(twin.Id).Skills);
			Assert.Equal(1, me.Statistics.getItem("race_number_of_skills_used"));
		}

		[Fact]
		public void ATrapOnAFieldHitsTheSnailThatPassesIt()
		{
			CreateGame game = Race(Snail("Me"), new[] { Snail("Caster") }, new[] { Ai() });
			Player me = PlayerOf(game, 1);
			Step(game, 0.5f);
			Field myField = game.MyMap.GetField(me.Id);
			List<string> entered = new List<string>();
			myField.OnSkillEnteredField += (field, skill, position) => entered.Add(skill + "@" + position);

			// The stun is laid 20 ahead; one frame later the field reports it at that position.
			// Stepping continues until the snail has taken it off the field or 10 s have passed.
			SkillBase stun = LayTrap(game, 25, 2, me.Id, me.Position + 20);
			StandIn.Frame();
			Assert.Equal(new[] { "Stun@" + (me.Position + 20) }, entered);
			while (myField.Skills.Count > 0 && game.MyMap.ElapsedTime < 10)
				game.StepTime(Dt);

			Assert.Contains(stun, me.SkillList);
			Assert.False(stun.IsExpired());
			// Taken up and still active, the stun holds the snail at speed 0.
			Assert.Equal(0, me.CurrentSpeed);
		}

		[Fact]
		public void ShakingEndsAStopOnePushAtATime()
		{
			CreateGame game = Race(Snail("Me"), new[] { Snail("Caster") }, new[] { Ai() });
			Player me = PlayerOf(game, 1);
			int defenses = 0;
			me.OnDefense += p => defenses++;
			Step(game, 0.5f);
			// A Stop 5 ahead of the snail is taken within 0.5 s.
			SkillBase stop = LayTrap(game, 28, 2, me.Id, me.Position + 5);
			Step(game, 0.5f);
			Assert.Contains(stop, me.SkillList);

			// Each forced defence counts as one push: two leave the Stop on, the third ends it,
			// and speed returns within 1.1 s.
			me.forceDefense();
			me.forceDefense();
			Assert.False(stop.IsExpired());
			me.forceDefense();

			Assert.True(stop.IsExpired());
			Assert.Equal(3, defenses);
			Step(game, 1.1f);
			Assert.True(me.CurrentSpeed > 0);
		}

		[Fact]
		public void AnAIFiresItsTrapAtAnOpponent()
		{
			// An AI with skills fires its only skill within 0.5 s. The single trap on the map is
			// its GeneralTrap for code 28, cast by it, and 28 is then on cooldown.
			CreateGame game = Race(Snail("Me"), new[] { Snail("Bully", 28), Snail("Idle") }, new[] { Ai(skills: true), Ai() });
			Player bully = PlayerOf(game, 2);

			Step(game, 0.5f);

			Assert.Equal(1, bully.Statistics.getItem("race_number_of_skills_used"));
			SkillPosition trap = game.MyMap.GetFieldList().SelectMany(f => f.Skills).Single();
			Assert.Equal(28, ((GeneralTrap)trap.skill).TrapSkillCode);
			Assert.Equal(bully.Id, trap.skill.CastingPlayerId);
			Assert.True(bully.SkillStates.IsSkillOnCoolDown(28));
		}

		[Fact]
		public void AnAIInTheLeadLaysNoTrapForTheSnailsBehindIt()
		{
			CreateGame game = Race(Snail("Me"), new[] { Snail("Bully", 28), Snail("Idle") }, new[] { Ai(skills: true), Ai() });
			Player me = PlayerOf(game, 1), bully = PlayerOf(game, 2), idle = PlayerOf(game, 3);
			// Behind both others at 60, the AI fires once within 0.1 s; moved to 200, ahead of
			// both, it uses nothing more over the next 15 s.
			me.Position = 100;
			idle.Position = 90;
			bully.Position = 60;
			Step(game, 0.1f);
			Assert.Equal(1, bully.Statistics.getItem("race_number_of_skills_used"));

			bully.Position = 200;
			Step(game, 15);

			Assert.Equal(1, bully.Statistics.getItem("race_number_of_skills_used"));
		}

		[Fact]
		public void AnAIShakesOffAStopSoonerThanOneThatDoesNotDefend()
		{
			// Both snails get the same Stop 5 ahead; stepping runs until the defending AI's Stop
			// ends, while the sitter's is still on.
			CreateGame game = Race(Snail("Me"), new[] { Snail("Defender"), Snail("Sitter") }, new[] { Ai(defense: true), Ai() });
			Player defender = PlayerOf(game, 2), sitter = PlayerOf(game, 3);
			int defenses = 0;
			defender.OnDefense += p => defenses++;
			Step(game, 0.5f);
			SkillBase stopOnDefender = LayTrap(game, 28, 1, defender.Id, defender.Position + 5);
			SkillBase stopOnSitter = LayTrap(game, 28, 1, sitter.Id, sitter.Position + 5);

			while (!stopOnDefender.IsExpired() && game.MyMap.ElapsedTime < 10)
				game.StepTime(Dt);

			Assert.True(defenses > 0);
			Assert.False(stopOnSitter.IsExpired(), "the sitter waits out its three pushes");
		}

		[Fact]
		public void AChargedSkillSpendsTheSavedChargesOfTheFiringSnailOnly()
		{
			Snails mine = SavedWithThreeCharges(38);
			// The AI fires Lasso first, yet "Me" keeps all 3 saved charges; only Me's own fire
			// drops both the saved and the in-race charge to 2.
			CreateGame game = Race(mine, new[] { Snail("Roper", 38) }, new[] { Ai(skills: true) });
			Player me = PlayerOf(game, 1), roper = PlayerOf(game, 2);
			me.Position = 100; // Lasso is for the snail behind, more than its reach (40) behind

			Step(game, 0.2f);
			Assert.Equal(1, roper.Statistics.getItem("race_number_of_skills_used"));
			Assert.Equal(3, Skills.loadAllSnailSkills("Me").Single().SkillCharge);
			me.Fire(38, roper.Id);

			Assert.Equal(2, Skills.loadAllSnailSkills("Me").Single().SkillCharge);
			Assert.Equal(2, me.DefaultAttributes.SkillList[38].SkillCharge);
		}

		[Fact]
		public void AChargedSkillThatFindsNoPlaceOnTheFieldKeepsItsCharge()
		{
			Snails mine = SavedWithThreeCharges(13);
			CreateGame game = Race(mine, new[] { Snail("Target") }, new[] { Ai() });
			Player me = PlayerOf(game, 1), target = PlayerOf(game, 2);
			target.Position = 720; // the trap would land 50 ahead, past the finish

			// The trap finds no place, so nothing lands, neither charge count changes, and no
			// skill use is counted.
			me.Fire(13, target.Id);

			Assert.Empty(game.MyMap.GetField(target.Id).Skills);
			Assert.Equal(3, Skills.loadAllSnailSkills("Me").Single().SkillCharge);
			Assert.Equal(3, me.DefaultAttributes.SkillList[13].SkillCharge);
			Assert.Equal(0, me.Statistics.getItem("race_number_of_skills_used"));
		}

		[Fact]
		public void ASkillFiredAtAFieldWithATrapFarAheadLandsBeforeIt()
		{
			CreateGame game = Race(Snail("Me", 28), new[] { Snail("Target") }, new[] { Ai() });
			Player me = PlayerOf(game, 1), target = PlayerOf(game, 2);
			Step(game, 0.5f);
			// A trap already 300 ahead does not push the new one back: the fired skill still lands
			// 50 ahead, and both stay on the field.
			LayTrap(game, 25, 1, target.Id, target.Position + 300);

			me.Fire(28, target.Id);

			Assert.Equal(new[] { target.Position + 50, target.Position + 300 }, game.MyMap.GetField(target.Id).Skills.Select(s => s.position).OrderBy(p => p));
		}

		[Fact]
		public void ASkillBroadcastToTheMapReachesEveryOtherSnailAsItsOwnCopy()
		{
			CreateGame game = Race(Snail("Me"), new[] { Snail("Left"), Snail("Right") }, new[] { Ai(), Ai() });
			Player me = PlayerOf(game, 1);
			Step(game, 0.2f);
			// Level-1 copies marked broadcastable; Publish and PublishInstant both report success.
			SkillBase stop = SkillCode.Decode(28, 1).createCopy(), stun = SkillCode.Decode(25, 1).createCopy();
			foreach (SkillBase skill in new[] { stop, stun })
			{
				skill.CanBroadcast = true;
				skill.CastingPlayerId = me.Id;
			}

			Assert.True(game.MyMap.Publish(stop, me.Id));
			Assert.True(game.MyMap.PublishInstant(stun, me.Id));

			// The caster's own field gets nothing. Each other field gets Stop then Stun, keeping
			// the caster's id, with Stop 50 ahead of that snail. The two fields hold separate
			// objects.
			Assert.Empty(game.MyMap.GetField(me.Id).Skills);
			foreach (int id in new[] { 2, 3 })
			{
				List<SkillBase> landed = game.MyMap.GetField(id).Skills.Select(s => s.skill).ToList();
				Assert.Equal(new[] { "Stop", "Stun" }, landed.Select(s => s.GetType().Name));
				Assert.All(landed, s => Assert.Equal(me.Id, s.CastingPlayerId));
				Assert.Equal(PlayerOf(game, id).Position + 50, landed[0].Position, 3);
			}
			Assert.NotSame(game.MyMap.GetField(2).Skills.First.Value.skill, game.MyMap.GetField(3).Skills.First.Value.skill);
		}

		[Fact]
		public void ASkillCastOnItselfDoesNotFightItself()
		{
			// Skill 24 fired with no target lands on the firing snail itself.
			CreateGame game = Race(Snail("Me", 24), new[] { Snail("Rival") }, new[] { Ai() });
			Player me = PlayerOf(game, 1);
			int changes = 0;
			me.Statistics.OnChanged += () => changes++;

			// Statistics change once (the skill use), and the skill stays active.
			me.Fire(24);

			Assert.Equal(1, changes); // SkillUsed only; no fight won against itself
			Assert.False(me.SkillList.Single().IsExpired());
		}

		[Fact]
		public void CooldownsHoldTheSkillFiredAndBrieflyTheOthers()
		{
			// With a 2 s start cooldown the first fire lands nothing. At 2.05 s, 28 lands once;
			// the repeated 28 and then 10 are both held back.
			CreateGame game = Race(Snail("Me", 28, 10), new[] { Snail("Target") }, new[] { Ai() }, startCooldown: 2);
			Player me = PlayerOf(game, 1);
			Field target = game.MyMap.GetField(2);

			me.Fire(28, 2);
			Assert.Empty(target.Skills);
			Step(game, 2.05f);
			me.Fire(28, 2);
			me.Fire(28, 2);
			me.Fire(10, 2);
			Assert.Single(target.Skills);
			// Right after 28 lands, its cooldown reads 12 × 0.99.
			Assert.Equal(12 * 0.99f, me.CoolDownList[28], 3);
			// A second later 10 lands but 28 is still cooling, so the field holds two skills.
			Step(game, 1);
			me.Fire(10, 2);
			me.Fire(28, 2);

			Assert.Equal(2, target.Skills.Count);
			Assert.True(me.SkillStates.IsSkillOnCoolDown(10) && me.SkillStates.IsSkillOnCoolDown(28));
		}

		[Fact]
		public void StoneSkinTurnsATrapAwayUntilItExpires()
		{
			CreateGame game = Race(Snail("Me", 12), new[] { Snail("Caster") }, new[] { Ai() });
			Player me = PlayerOf(game, 1);
			Step(game, 0.2f);
			// StoneSkin is the only skill on the snail when the stun is laid 3 ahead.
			me.Fire(12);
			SkillBase stoneSkin = me.SkillList.Single();
			SkillBase stun = LayTrap(game, 25, 2, me.Id, me.Position + 3);

			Step(game, 0.3f);

			// The stun ends without joining the skill list, the snail keeps moving and stays
			// immune until StoneSkin is expired.
			Assert.True(stun.IsExpired());
			Assert.DoesNotContain(stun, me.SkillList);
			Assert.True(me.CurrentSpeed > 0);
			Assert.True(me.ImmuneToDebuffs);
			stoneSkin.Expire(); // as expireAllSkills and CreateGame.exit expire it
			Assert.False(me.ImmuneToDebuffs);
		}

		[Fact]
		public void SpellReflectSendsTheDebuffBackToItsCaster()
		{
			CreateGame game = Race(Snail("Me"), new[] { Snail("Caster") }, new[] { Ai() });
			Player me = PlayerOf(game, 1);
			Step(game, 0.2f);
			// Spell reflect is added straight to the snail as its own skill.
			SkillBase reflect = SkillCode.Decode(36, 1).createCopy();
			reflect.CastingPlayerId = me.Id;
			me.AddSkill(reflect);
			SkillBase stop = LayTrap(game, 28, 2, me.Id, me.Position + 3);

			Step(game, 0.3f);

			// Both the Stop and the reflect end, the snail keeps moving, and a GeneralTrap for 28
			// aimed at field 2 now sits on the caster's field.
			Assert.True(stop.IsExpired() && reflect.IsExpired());
			Assert.True(me.CurrentSpeed > 0);
			GeneralTrap returned = (GeneralTrap)game.MyMap.GetField(2).Skills.Single().skill;
			Assert.Equal(28, returned.TrapSkillCode);
			Assert.Equal(2, returned.TrapTarget);
		}

		[Fact]
		public void GhostTakesInTheTrapsAheadAndLeavesStoneSkinsImmunity()
		{
			CreateGame game = Race(Snail("Me", 12, 37), new[] { Snail("Caster") }, new[] { Ai() });
			Player me = PlayerOf(game, 1);
			Step(game, 0.2f);
			// StoneSkin is fired a second before the traps are laid 10 and 20 ahead.
			me.Fire(12);
			Step(game, 1);
			SkillBase stop = LayTrap(game, 28, 2, me.Id, me.Position + 10);
			SkillBase stun = LayTrap(game, 25, 2, me.Id, me.Position + 20);

			// Within 0.1 s Ghost clears both traps from the field and ends them, while StoneSkin's
			// immunity and the snail's speed remain.
			me.Fire(37);
			Step(game, 0.1f);

			Assert.Empty(game.MyMap.GetField(me.Id).Skills);
			Assert.True(stop.IsExpired() && stun.IsExpired());
			Assert.True(me.ImmuneToDebuffs, "StoneSkin still holds");
			Assert.True(me.CurrentSpeed > 0);
		}

		[Fact]
		public void SteroidEndsADebuffWithOneShakeForItsEightSeconds()
		{
			CreateGame game = Race(Snail("Me", 35), new[] { Snail("Caster") }, new[] { Ai() });
			Player me = PlayerOf(game, 1);
			Step(game, 0.2f);
			// Steroid is active before the Stop 3 ahead is taken.
			me.Fire(35);
			SkillBase stop = LayTrap(game, 28, 2, me.Id, me.Position + 3);
			Step(game, 0.3f);

			// One forced defence ends the Stop at once; after 8 s InstantDefense is off and every
			// skill on the snail has ended.
			me.forceDefense();

			Assert.True(stop.IsExpired());
			Step(game, 8);
			Assert.False(me.InstantDefense);
			Assert.True(me.SkillList.All(s => s.IsExpired()));
		}

		[Fact]
		public void TheRacesPumperAtAHigherRateGainsMoreGround()
		{
			// The human's pumper runs at 6 and the enemy's at 12; after 10 s the enemy is more
			// than 5 ahead.
			CreateGame game = Race(Snail("Me"), new[] { Snail("Pumped") }, new[] { Ai() }, 6, 12);

			Step(game, 10);

			Assert.True(PlayerOf(game, 2).Position > PlayerOf(game, 1).Position + 5, PlayerOf(game, 2).Position + " vs " + PlayerOf(game, 1).Position);
		}

		[Fact]
		public void TheRewardsOnTheFieldAreTheCoinGroupsAndTheStars()
		{
			CreateGame game = Race(Snail("Me"), new[] { Snail("Rival") }, new[] { Ai() });
			// Coins come in groups of four, 5 apart, starting at a quarter, half and three
			// quarters of 750: 187.5, 375 and 562.5.
			Assert.Equal(new[] { 187.5f, 192.5f, 197.5f, 202.5f, 375f, 380f, 385f, 390f, 562.5f, 567.5f, 572.5f, 577.5f },
				game.MyMap.Rewards.Where(r => r.MyRevard == RewardsOnField.COIN).Select(r => r.Position));
			Assert.Equal(new[] { 200f, 400f, 600f }, game.MyMap.Rewards.Where(r => r.MyRevard == RewardsOnField.STAR).Select(r => r.Position));
		}

		[Fact]
		public void AFinishedSnailsSkillsExpireOnce()
		{
			CreateGame game = Race(Snail("Me"), new[] { Snail("Caster") }, new[] { Ai() });
			Player me = PlayerOf(game, 1), caster = PlayerOf(game, 2);
			// The snail starts 5 from the finish with a GeneralTrap from code 90, wrapping a 28
			// cast by field 2, added straight to its skills.
			me.Position = 745;
			GeneralTrap wrapper = (GeneralTrap)SkillCode.Decode(90, 1).createCopy();
			wrapper.TrapSkillCode = 28;
			wrapper.TrapTarget = me.Id;
			wrapper.CastingPlayer = caster;
			wrapper.Position = 700;
			me.AddSkill(wrapper);

			Step(game, 1);

			// After finishing, one entry is left on the snail's field and its SlowDown is back at
			// 1.
			Assert.True(me.FinishedTheRace);
			Assert.Single(game.MyMap.GetField(me.Id).Skills);
			Assert.Equal(1f, me.SlowDown, 3);
		}

		[Fact]
		public void AnAIThatPrefersTheThirdTargetRacesTwoOpponents()
		{
			// Skills on, with all target preference on the third choice, although only two
			// opponents exist.
			CreateGame game = Race(Snail("Me"), new[] { Snail("Picky", 28, 10), Snail("Idle") },
				new[] { Ai(skills: true, mentality: Mentality.FAGGOT, targets: new[] { 0, 0, 100 }), Ai() }, 8, 8);

			while (!game.MyMap.CheckEndCondition() && game.MyMap.ElapsedTime < 300)
				game.StepTime(Dt);

			Assert.True(game.MyMap.CheckEndCondition());
			// The race still ends and the AI uses more than one skill.
			Assert.True(PlayerOf(game, 2).Statistics.getItem("race_number_of_skills_used") > 1);
		}

		[Fact]
		public void SnailsOverTheLineInOneStepTakeTheirOwnPlaces()
		{
			CreateGame game = Race(Snail("Me"), new[] { Snail("Left"), Snail("Right") }, new[] { Ai(), Ai() });
			Player me = PlayerOf(game, 1), left = PlayerOf(game, 2), right = PlayerOf(game, 3);
			Step(game, 0.2f);
			// Left and right both start 0.1 from the line and me 2 from it, so all cross within
			// 0.5 s.
			left.Position = right.Position = 749.9f;
			me.Position = 748;

			Step(game, 0.5f);

			// Crossing in the same step, left and right take places 1 and 2 in field order with
			// equal race_time; me is third.
			Assert.Equal(new[] { 1, 2, 3 }, new[] { left, right, me }.Select(p => p.GetRacePosition()));
			Assert.Equal(left.Statistics.getItem("race_time"), right.Statistics.getItem("race_time"));
			Assert.True(me.FinishedTheRace);
		}
	}
}
