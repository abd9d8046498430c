/*
 * Tracks which map rewards each player has taken during a race and, when the race ends, turns the
 * result into saved progress. checkReward binds to the current global Map and subscribes to each
 * reward's IAmExecuted, so a reward that fires lands in that player's list. It then tests every
 * field's player against the rewards that player has not yet taken. saveGame runs that check once
 * more and counts the owner's coins and stars. On a win it stores the race record, grants the race
 * rewards and raises showRewards, and on every finish it adds XP and saves the statistics.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Reference;
using UnityEngine;

namespace AssemblyCSharp.Game
{
    public class RewardHandler
    {
        public delegate void AbleToReward();

        // XP for places 1 to 3, as EndRaceScript counts them
        private static readonly int[] XP_BY_PLACE = { 1000, 500, 250 };

        /// <summary>
        /// Set by every constructor call, so the most recently built instance is the one
        /// getGlobalReference returns; it is null until one is built.
        /// </summary>
        private static RewardHandler globalReference;

        /// <summary>
        /// Map whose rewards are currently subscribed; checkReward compares it with
        /// Map.getGlobalReference to notice that a new race map is in use.
        /// </summary>
        private Map map;
        /// <summary>
        /// Rewards each player id has already taken on the current map; cleared whenever the map
        /// changes.
        /// </summary>
        private Dictionary<int, List<Reward>> rewardsByPlayer = new Dictionary<int, List<Reward>>();

        /// <summary>
        /// Raised by saveGame only after a win in a race that has at least one reward, and only
        /// when something is subscribed.
        /// </summary>
        public event AbleToReward showRewards;

        public RewardHandler()
        {
            globalReference = this;
        }

        public static RewardHandler getGlobalReference()
        {
            return globalReference;
        }

        public List<Reward> playerRewardsByID(int playerId)
        {
            List<Reward> rewards;
            // An empty list is created and stored on first lookup, so the list handed back is the
            // one kept, and later Adds from the IAmExecuted handler show up in it.
            if (!rewardsByPlayer.TryGetValue(playerId, out rewards))
            {
                rewards = new List<Reward>();
                rewardsByPlayer[playerId] = rewards;
            }
            return rewards;
        }

        public void checkReward()
        {
            // A different global Map resets every taken list and subscribes to the new rewards
            // before any reward is checked.
            if (map != Map.getGlobalReference())
                takeRewardsOf(Map.getGlobalReference());
            if (map == null)
                return;

            foreach (Field field in map.GetFieldList())
            {
                Player player = field.MyPlayer;
                List<Reward> taken = playerRewardsByID(player.Id);
                foreach (Reward reward in map.Rewards)
                {
                    // Rewards already in this player's list are skipped; each remaining reward is
                    // tested against the player's position.
                    if (!taken.Contains(reward) && reward.check(player.Position))
                        reward.expire(player);
                }
            }
        }

        // a win completes the race, adds the coins and grants the rewards; every finish gives the XP
        public Dictionary<string, string> saveGame()
        {
            // Runs one last check so that rewards reached at the finish are counted.
            checkReward();
            Player owner = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer;
            int place = owner.Statistics.getItem("race_position");
            int raceTime = owner.Statistics.getItem("race_time");
            int coins = 0;
            int stars = 0;
            // Each taken COIN adds one coin and every other kind counts as a star; for example, 3
            // coins and 2 stars taken give coins 3 and stars 2.
            foreach (Reward reward in playerRewardsByID(owner.Id))
            {
                if (reward.MyRevard == RewardsOnField.COIN)
                    coins++;
                else
                    stars++;
            }

            TournamentControl control = TournamentControl.getInstance();
            RaceInfo race = control.Tournaments[control.SelectedTournament].Races[control.SelectedRace];
            Snails snail = MenuPlayer.getMenuPlayerInstance().CurrentSnail;
            snail.LoadMeFull(snail.Name); // the skills bought in the menus and the charges spent in the race since it was loaded
            if (place == 1)
            {
                saveRace(control.SelectedTournament, control.SelectedRace, raceTime, stars);
                // Coins from the race rewards are added to the collected ones, and each reward
                // also goes to grantReward. For example, 3 collected coins plus a reward worth 50
                // put 53 into CoinsDB and into the result.
                foreach (RewardInfo reward in race.Rewards)
                {
                    coins += reward.Conv.Coins;
                    grantReward(reward, snail);
                }
                CoinsDB.getInstance().CoinCount += coins;
                if (race.Rewards.Count > 0 && showRewards != null)
                    showRewards();
            }

            // XP is computed for every place, not only for a win, and it is read from the
            // statistics before RaceFinished and save run.
            int xp = raceXP(owner.Statistics, place);
            MenuPlayer.getMenuPlayerInstance().isLevelUp(xp);
            owner.Statistics.RaceFinished(owner, map);
            owner.Statistics.save();

            // All values are returned as strings keyed by name; when the race is not won, coins
            // holds only the collected count.
            Dictionary<string, string> result = new Dictionary<string, string>();
            result["tournament"] = control.SelectedTournament.ToString();
            result["race"] = control.SelectedRace.ToString();
            result["position"] = place.ToString();
            result["raceTime"] = raceTime.ToString();
            result["coins"] = coins.ToString();
            result["stars"] = stars.ToString();
            result["xp"] = xp.ToString();
            return result;
        }

        private void takeRewardsOf(Map newMap)
        {
            map = newMap;
            rewardsByPlayer.Clear();
            if (map == null)
                return;

            foreach (Reward reward in map.Rewards)
            {
                Reward passed = reward;
                passed.IAmExecuted += player => playerRewardsByID(player.Id).Add(passed);
            }
        }

        private static void saveRace(int tournamentId, int raceId, int raceTime, int stars)
        {
            RacesDB races = RacesDB.getInstance();
            Dictionary<int, TournamentInfo> saved = races.load();
            TournamentInfo tournament;
            // Missing tournament and race entries are created here, so a first win still gets a
            // record.
            if (!saved.TryGetValue(tournamentId, out tournament))
            {
                tournament = new TournamentInfo();
                saved[tournamentId] = tournament;
            }
            RaceInfo race;
            if (!tournament.Races.TryGetValue(raceId, out race))
            {
                race = new RaceInfo();
                tournament.Races[raceId] = race;
            }

            // Marks the race and its tutorial as done and keeps the best results. A stored time of
            // 40000 stays when 42000 comes in, and stars keep the larger of the old and new
            // counts.
            race.IsCompleted = true;
            race.IsTutorialCompleted = true;
            if (race.RaceTime <= 0 || raceTime < race.RaceTime) // -1 (or 0) when the race has no time yet
                race.RaceTime = raceTime;
            race.StarsAquired = Math.Max(race.StarsAquired, stars);
            races.save();
        }

        private static void grantReward(RewardInfo reward, Snails snail)
        {
            RewardInfo.Converter conv = reward.Conv;
            // The branches are tried in order: a skin, then one of three attribute names, then a
            // skill code of zero or more. A reward that matches none of them changes nothing.
            if (reward.RewardType == RewardType.SKIN)
            {
                SkinsDB.getInstance().unlockSkin((SnailPartType)conv.PartType, conv.PartId, snail.Name); // BODY, SHELL, ADORNMENT alike in both
                SkinsDB.getInstance().save();
            }
            else if (conv.AttributeType == "strength")
                snail.SnailAttributes.Strength = setOrAdd(conv, snail.SnailAttributes.Strength);
            else if (conv.AttributeType == "dexterity")
                snail.SnailAttributes.Dexterity = setOrAdd(conv, snail.SnailAttributes.Dexterity);
            else if (conv.AttributeType == "speed")
                snail.SnailAttributes.Speed = setOrAdd(conv, snail.SnailAttributes.Speed);
            else if (conv.SkillCode >= 0)
            {
                Skills skill = snail.SnailSkills.Find(s => s.SkillCode == conv.SkillCode);
                bool isNew = skill == null;
                if (isNew)
                {
                    // A missing skill is added at level 0 with the charge SkillCode.Decode gives
                    // for level 1, and the level is then raised to at least 1. For example,
                    // ValueToSet -1 with PointsToAdd 0 gives level 1.
                    skill = new Skills(snail.Name, conv.SkillCode, 0, SkillCode.Decode(conv.SkillCode, 1).SkillCharge);
                    snail.SnailSkills.Add(skill);
                }
                skill.SkillLevel = Math.Max(1, setOrAdd(conv, skill.SkillLevel));
                skill.SkillCharge += conv.ChargesToAdd;
                // Only a skill created here, and not yet listed in NewSkillsDB, is recorded there.
                if (isNew && !NewSkillsDB.Load().ContainsKey(skill.SkillCode))
                {
                    NewSkillsDB.Add(skill.SkillCode, skill.SkillLevel);
                    NewSkillsDB.Save();
                }
            }
        }

        private static int setOrAdd(RewardInfo.Converter conv, int value)
        {
            // A ValueToSet of zero or more replaces the value; otherwise PointsToAdd is added. For
            // example, value 3 with ValueToSet -1 and PointsToAdd 2 gives 5, and ValueToSet 4
            // gives 4.
            return conv.ValueToSet >= 0 ? conv.ValueToSet : value + conv.PointsToAdd;
        }

        // EndRaceScript.calculateXP without the skirmish difficulty, up to level 30
        private static int raceXP(Statistics statistics, int place)
        {
            // Places 1 to 3 give 1000, 500 or 250 XP; any other place gives 0.
            float xp = place >= 1 && place <= XP_BY_PLACE.Length ? XP_BY_PLACE[place - 1] : 0;

            float skillsUsed = statistics.getItem("race_number_of_skills_used");
            // Below 8 skills this term works out to skillsUsed / 8 of 125, so 4 skills give 62.5;
            // 8 or more give the full 125.
            xp += skillsUsed >= 8 ? 125 : (1 - Mathf.Abs(skillsUsed - 8) / 8) * 125;

            // The statistic is in milliseconds. Up to 12 seconds in debuff gives 125, falling to 0
            // at 25 seconds. For example, 18.5 seconds gives 62.5, so place 2 with 4 skills totals
            // 625.
            float secondsInDebuff = statistics.getItem("race_time_in_debuff") / 1000f;
            xp += secondsInDebuff <= 12 ? 125 : Math.Max(0f, 1 - (secondsInDebuff - 12) / 13) * 125;

            // The float sum is truncated to an int and capped so that the snail's experience does
            // not go past the level 30 amount.
            int room = PlayerLevel.GetXPByLevel(30) - MenuPlayer.getMenuPlayerInstance().CurrentSnail.ExperiencePoints;
            return Math.Min((int)xp, room);
        }
    }
}
