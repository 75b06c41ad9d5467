/*
 * Checks the game's mission rules on a fresh game from Play: difficulty tiers, how matches and
 * combos lower goal counts, the life countdown, where error popups lead, the cheat reply and bonus
 * names. Most tests open and dispose their own Play, drive it with text commands and read
 * Play.Screen, but some call controllers directly to set a state quickly. The bonus-name test
 * needs no running game.
 */
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class RulesTests {

	[Fact]
	public void DifficultyTiersSetGoalsTimerAndMoves () {
		using (Play play = new Play()) {
			MissionsController mc = play.Missions;
			// The asserts check ranges rather than exact counts, so each level is run 20 times.
			for (int round = 0; round < 20; round++) {
				// These levels sit on both sides of each tier edge: 5/6, 9/10, 19/20 and 29/30.
				foreach (int level in new int[] { 1, 5, 6, 9, 10, 19, 20, 29, 30, 45 }) {
					// Each call gets a fresh LevelUser, so the asserts see only that call's goals
					// and timer.
					mc.CurrentLevel = new LevelUser();
					mc.DifficultyMissions(level);
					List<LevelConfig> goals = mc.CurrentLevel.Missions;
					int total = goals.Sum(o => o.nbr);
					Assert.All(goals, o => Assert.True(o.nbr > 0 && !o.isDone && o.direction != orientation.both));
					if (level <= 5) {
						Assert.Single(goals);
						// For level 3 the single goal asks for 4 to 6 matches.
						Assert.InRange(total, level + 1, level + 3);
						Assert.Equal(0, mc.CurrentLevel.timer);
						Assert.False(mc.CurrentLevel.hasMoveMax);
					} else if (level < 20) {
						Assert.Single(goals);
						Assert.InRange(total, level - 4, level - 1);
						// For level 9 with a total of 6, the timer is 84 and moveMax is 54;
						// hasMoveMax only turns on from level 10.
						Assert.Equal(60 + 4 * total, mc.CurrentLevel.timer);
						Assert.Equal(level >= 10, mc.CurrentLevel.hasMoveMax);
						Assert.Equal(30 + 4 * total, mc.CurrentLevel.moveMax);
					} else {
						Assert.Equal(2, goals.Count);
						Assert.NotEqual(goals[0].type, goals[1].type);
						// For levels 30 to 39 the least total is level minus 14: level 30 gives 16
						// to 19. Otherwise it is level minus 9: level 20 gives 11 to 14 and level
						// 45 gives 36 to 39.
						int least = level >= 30 && level < 40 ? level - 14 : level - 9;
						Assert.InRange(total, least, least + 3);
					}
				}
			}
			// Tier 7 adds no empty goal, even when the second count takes the whole objective.
			for (int round = 0; round < 10000; round++) {
				mc.CurrentLevel = new LevelUser();
				mc.DifficultyMissions(50);
				Assert.All(mc.CurrentLevel.Missions, o => Assert.True(o.nbr > 0));
			}
		}
	}

	[Fact]
	public void AMatchCountsTowardTheFirstFittingGoalInCheckMissionsOrder () {
		using (Play play = new Play()) {
			play.SignIn();
			play.StartMission();
			MissionsController mc = play.Missions;
			// The goal list is replaced after the mission starts, so each count is known before
			// the matches.
			mc.missions = new List<LevelConfig> {
				new LevelConfig { type = typeMatch.Red, direction = orientation.horizental, nbr = 1 },
				new LevelConfig { type = typeMatch.Red, direction = orientation.both, nbr = 5 },
				new LevelConfig { type = typeMatch.defaultColor, direction = orientation.vertical, nbr = 5 },
				new LevelConfig { type = typeMatch.defaultColor, direction = orientation.both, nbr = 5 },
				new LevelConfig { specialComb = true, comboToReach = combo.L, nbr = 5 },
				new LevelConfig { specialComb = true, comboToReach = combo.five, nbr = 5 }
			};
			// The first red horizontal ends goal 0; the second red horizontal and the red vertical
			// both fall to goal 1, 5 to 3. Blue vertical hits goal 2 and blue horizontal hits goal
			// 3. Both comboL and fiveLBomb count for the L goal, 5 to 3. Combo four fits no goal.
			play.Do("match red horizental", "match red horizental", "match red vertical", "match blue vertical", "match blue horizental", "combo comboL", "combo fiveLBomb", "combo four");
			Assert.Equal(new int[] { 0, 3, 4, 4, 3, 5 }, mc.missions.Select(o => o.nbr));
			Assert.True(mc.missions[0].isDone);
			Assert.False(mc.CheckMissionLeft());
		}
	}

	[Fact]
	public void LifeTimerCountsDownAndGivesLivesUpToFive () {
		using (Play play = new Play()) {
			AllGameController agc = AllGameController.instance;
			int given = 0;
			// Records the life count given on each tick of the timer.
			agc.FakeCalculLife += n => given = n;
			agc.StartFakeCalcul(new UserLife { nbrLife = 3, timeLifeUP = 65 });
			// After 58.5 seconds, 6.5 seconds are left and the label shows 00:07, so part seconds
			// are shown rounded up.
			Assert.Equal("01:05", agc.currentTimeLifeLabel);
			play.Do("wait 58.5");
			Assert.Equal("00:07", agc.currentTimeLifeLabel);
			// Passing zero gives a fourth life and restarts the countdown at twenty minutes.
			play.Do("wait 7");
			Assert.Equal(4, given);
			Assert.Equal("20:00", agc.currentTimeLifeLabel);
			// 1201 seconds passes the twenty minutes, giving the fifth life and clearing the
			// label. The later wait shows no life past five.
			play.Do("wait 1201");
			Assert.Equal(5, given);
			Assert.Equal(string.Empty, agc.currentTimeLifeLabel);
			play.Do("wait 1300");
			Assert.Equal(5, given);
		}
	}

	[Fact]
	public void ErrorPopupsOkLeadWhereTheStepCanBeRetried () {
		using (Play play = new Play()) {
			play.SignIn();
			AllGameController agc = AllGameController.instance;
			// Each value is text the screen must show after OK; the trailing newline makes
			// ButtonJouer match as a whole entry.
			Dictionary<TypePopupError, string> menu = new Dictionary<TypePopupError, string> {
				{ TypePopupError.GetUser, "FBLogin" },
				{ TypePopupError.SendUserProfile, "ContainerFormulaire" },
				{ TypePopupError.SendBonusCodeError, "PopupCode" },
				{ TypePopupError.ConsumeLifeError, "ButtonJouer\n" }
			};
			foreach (KeyValuePair<TypePopupError, string> error in menu) {
				agc.FireEventError(error.Key);
				Assert.Contains("PopupError", play.Screen);
				play.Do("click ButtonOK");
				Assert.DoesNotContain("PopupError", play.Screen);
				Assert.Contains(error.Value, play.Screen);
			}
			// Closes the code popup from the bonus-code case so the play button can be reached.
			play.Do("click ButtonAnnulerCode");
			play.StartMission();
			// During a mission, OK on this error goes back to MenuScene.
			agc.FireEventError(TypePopupError.ConsumeLifeError);
			play.Do("click ButtonOK", "wait 1");
			Assert.Equal("MenuScene", Application.loadedLevelName);
			Assert.Contains("ButtonJouer\n", play.Screen);
		}
	}

	[Fact]
	public void TheServerFlaggingCheatingGivesTheCheatPopup () {
		using (Play play = new Play()) {
			play.SignIn();
			play.StartMission();
			// A server-style reply with cheat set is fed straight to the user manager.
			play.Users.ResponceLevelComplete(JSON.Parse("{\"cheat\":true,\"next_level\":{\"level\":1},\"life\":{\"nbr_life\":4}}"), false);
			Assert.Contains("ContainerCheat", play.Screen);
			Assert.DoesNotContain("ContainerWin", play.Screen);
		}
	}

	[Fact]
	public void BonusNamesMapToTheBonusTypesInOrder () {
		string[] names = { "X1", "X2", "X3", "X4", "X5" };
		// X1 to X5 map in order to the five bonus types.
		Assert.Equal(new BonusType[] { BonusType.timer30, BonusType.timer60, BonusType.score, BonusType.furyMode, BonusType.continueButton },
			names.Select(o => new Bonus { nameBonus = o }.fromStringToBonusType()).ToArray());
	}
}
