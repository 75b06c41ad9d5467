using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test signs in on a new Play, drives it with scripted commands and disposes it, so no state
/// carries between tests.
/// </summary>
public class MissionTests {

	[Fact]
	public void PlayButtonSpendsALifeAndOpensTheMissionOfItsTheme () {
		using (Play play = new Play()) {
			play.SignIn();
			play.Do("click ButtonJouer", "wait 12");
			Assert.Equal("GameSceneJalmenoCidre", Application.loadedLevelName);
			string screen = play.Screen;
			Assert.Contains("LabelMission \"Mission 1\"", screen);
			Assert.Contains("spriteCanette (canette_cidre)", screen);
			// A signed-in player starts with five lives, and opening a mission spends one.
			Assert.Equal(4, play.Users.Player.Life.nbrLife);
			// Start waits until both the board and the winning conditions are there.
			WinningConditions wc = JMFUtils.wc;
			// With the conditions cleared, the click arrives before they exist; once they are
			// restored the start must still go through on a later frame.
			JMFUtils.wc = null;
			play.Do("click ButtonCommencer");
			JMFUtils.wc = wc;
			play.Do("wait 1");
			LevelConfig goal = play.Missions.missions[0];
			// The goal label shows the remaining count followed by X, so 3 left reads "3X".
			Assert.Contains("Count \"" + goal.nbr + "X\"", play.Screen);
			Assert.DoesNotContain("DescriptionPanel", play.Screen);
		}
	}

	[Fact]
	public void NoLifeLeftAndAServerFailureGiveTheirPopups () {
		using (Play play = new Play()) {
			play.SignIn();
			// Five missions left through the main menu spend all five lives, because leaving a
			// mission gives no life back.
			for (int i = 0; i < 5; i++) {
				play.StartMission();
				play.Do("click ButtonMenuPrincipal", "click ButtonOui", "wait 1");
			}
			play.Do("click ButtonJouer", "wait 1");
			Assert.Equal("MenuScene", Application.loadedLevelName);
			Assert.Contains("Vous n'avez plus de vie", play.Screen);
			Assert.Contains("ButtonLikePage", play.Screen);
			play.Do("click ButtonOK");
			// With the server stopped, the life request fails and shows the generic error popup
			// instead of the no-life one.
			play.Server.Stop();
			play.Do("click ButtonJouer", "wait 1");
			Assert.Contains("PopupError", play.Screen);
			play.Do("click ButtonOK");
			// The trailing newline matches only the play button's own line, not longer names that
			// start with ButtonJouer.
			Assert.Contains("ButtonJouer\n", play.Screen);
		}
	}

	[Fact]
	public void MatchesCountTowardTheGoalsAndADoneGoalIsGreyed () {
		using (Play play = new Play()) {
			play.SignIn();
			play.StartMission();
			LevelConfig goal = play.Missions.missions[0];
			int nbr = goal.nbr;
			// A match of the right type but the other direction must not count toward the goal.
			play.Do("match " + goal.type + " " + (goal.direction == orientation.vertical ? "horizental" : "vertical"));
			Assert.Equal(nbr, goal.nbr);
			play.Do("match " + goal.type + " " + goal.direction);
			Assert.Equal(nbr - 1, goal.nbr);
			Assert.Contains("Count \"" + (nbr - 1) + "X\"", play.Screen);
			play.MatchAllGoals();
			Assert.Contains("Count \"0X\" {grisé}", play.Screen);
		}
	}

	[Fact]
	public void AWonMissionIsSavedScoredAndShared () {
		using (Play play = new Play()) {
			play.SignIn();
			play.StartMission();
			play.MatchAllGoals();
			play.Do("wait 1");
			string screen = play.Screen;
			long score = play.Users.Player.Score;
			Assert.True(score > 0);
			Assert.Contains("vous avez gagné " + score + " points", screen);
			Assert.Contains("SpritePopup (bg_popup_sa77it_cidre)", screen);
			// Winning mission 1 moves the next level to 2 and sends the score to Facebook as the
			// latest score.
			Assert.Equal(2, play.Users.Player.NextLevel.id);
			Assert.Equal(score.ToString(), FB.Scores.Last());
			play.Do("click ButtonShare", "wait 0.1");
			Assert.Contains("mission 1 avec " + score + " points", FB.Posts.Single());
			play.StartMission("ButtonMissionSuivante");
			Assert.Equal("GameSceneJalmenoLime", Application.loadedLevelName);
			Assert.Contains("labelMission \"Mission2\"", play.Screen);
		}
	}

	[Fact]
	public void TimeOutLosesAndAContinueBonusGoesOn () {
		using (Play play = new Play()) {
			play.SignIn();
			play.Do("click ButtonCode", "type InputCode CO6R1JTA", "click ButtonValiderCode", "wait 0.1", "click ButtonOK", "click ButtonRetour");
			play.Users.Player.NextLevel.id = 6;
			play.StartMission();
			WinningConditions wc = play.Game.GetComponent<WinningConditions>();
			// For level 6 the goal total is 2 to 5, so the timer is 60 + 4 × total, 68 to 80
			// seconds; waiting one second past it loses.
			Assert.True(wc.timeMax >= 64);
			play.Do("wait " + (wc.timeMax + 1));
			string screen = play.Screen;
			Assert.Contains("MessageLose \"Vous n'avez pas réussi à terminer la mission 6", screen);
			Assert.Contains("super bonus", screen);
			play.Do("click ButtonContinuer", "wait 1");
			Assert.DoesNotContain("GameOverPopup", play.Screen);
			Assert.True(wc.isPlaying);
			// Continuing resumes play with about 30 seconds, less the one second just waited.
			Assert.InRange(wc.TimeLeft(), 28f, 30f);
			play.Do("wait 31");
			Assert.Contains("MessageLose", play.Screen);
			// The continue bonus is spent, so a second loss offers no continue.
			Assert.DoesNotContain("ButtonContinuer", play.Screen);
			Assert.DoesNotContain(play.Users.Player.Bonuses, o => o.fromStringToBonusType() == BonusType.continueButton);
		}
	}

	[Fact]
	public void ReplayKeepsTheGoalsAndTheMenuButtonGoesBackToThePlayScreen () {
		using (Play play = new Play()) {
			play.SignIn();
			play.StartMission();
			// Counts are read before matching, so replay must restore the original goals rather
			// than draw new ones.
			int[] goals = play.Missions.missions.Select(o => o.nbr).ToArray();
			play.MatchAllGoals();
			play.StartMission("ButtonRejouer");
			Assert.Equal(goals, play.Missions.missions.Select(o => o.nbr).ToArray());
			Assert.Equal(1, play.Missions.CurrentLevel.id);
			play.Do("click ButtonMenuPrincipal");
			Assert.Contains("PanelPopupBackToMenu", play.Screen);
			play.Do("click ButtonNon");
			Assert.DoesNotContain("PanelPopupBackToMenu", play.Screen);
			play.Do("click ButtonMenuPrincipal", "click ButtonOui", "wait 1");
			Assert.Equal("MenuScene", Application.loadedLevelName);
			Assert.Contains("ButtonJouer\n", play.Screen);
		}
	}

	[Fact]
	public void BonusButtonsDoWhatActivateBonusSaysAndCollectedBonusesAreAdded () {
		using (Play play = new Play()) {
			play.SignIn();
			foreach (string code in new string[] { "T30K8M2Q", "SC5N3HVR" }) {
				play.Do("click ButtonCode", "type InputCode " + code, "click ButtonValiderCode", "wait 0.1", "click ButtonOK", "click ButtonRetour");
			}
			play.Users.Player.NextLevel.id = 6;
			play.StartMission();
			WinningConditions wc = play.Game.GetComponent<WinningConditions>();
			// The bonus button shows the owned quantity; using it turns the button off and lowers
			// the quantity to 0.
			Assert.Contains("BonusTimer30\n      Label \"1\"", play.Screen);
			play.Do("click BonusTimer30", "click BonusScore");
			Assert.Equal(30f, wc.TimeBonus);
			// The score bonus sets the multiplier to 2 for 30 seconds, so after "wait 30" it is
			// back to 1.
			Assert.Equal(2, JMFUtils.gm.ScoreBonus);
			Assert.Contains("BonusTimer30 [off]\n      Label \"0\"", play.Screen);
			play.Do("match blue vertical 3");
			// With the multiplier at 2, this three-tile match scores 60.
			Assert.Equal(60, wc.score);
			int owned = play.Users.Player.Bonuses.Sum(o => o.qte);
			int onBoard = JMFUtils.gm.bonusesOnBoard.Count;
			// Collecting adds every bonus lying on the board to the player's owned quantities.
			play.Do("collect", "wait 0.1");
			Assert.Equal(owned + onBoard, play.Users.Player.Bonuses.Sum(o => o.qte));
			play.Do("wait 30");
			Assert.Equal(1, JMFUtils.gm.ScoreBonus);
		}
	}

	[Fact]
	public void FourLettersStartFuryModeUntilItsTimerEnds () {
		using (Play play = new Play()) {
			play.SignIn();
			play.StartMission();
			// Four collected letters start fury mode after the 6-second wait.
			play.Do("match blue vertical", "match blue vertical", "match blue vertical", "match blue vertical", "collect");
			Assert.Contains("Lettre4", play.Screen);
			play.Do("wait 6");
			Assert.True(play.Game.isFurryMode);
			Assert.Contains("panelGameFury", play.Screen);
			Assert.DoesNotContain("panelGame\n", play.Screen);
			// An empty reply from Do means the command was accepted; the pause test gets a
			// non-empty reply for a refused one.
			Assert.True(play.Do("match blue vertical").Length == 0);
			// Fury ends within 11 more seconds, and its end clears the collected letters.
			play.Do("wait 11");
			Assert.False(play.Game.isFurryMode);
			Assert.Contains("panelGame\n", play.Screen);
			Assert.DoesNotContain("Lettre1", play.Screen);
			// A fury mode whose end comes during a pause ends when the game resumes.
			play.Do("match blue vertical", "match blue vertical", "match blue vertical", "match blue vertical", "collect", "wait 6");
			Assert.True(play.Game.isFurryMode);
			play.Do("click ButtonPause", "wait 11", "click ButtonReprendre", "wait 1");
			Assert.False(play.Game.isFurryMode);
		}
	}

	[Fact]
	public void PauseStopsTheBoardAndTheClock () {
		using (Play play = new Play()) {
			play.SignIn();
			// Level 6 is the first tier with a timer, so the clock can be checked.
			play.Users.Player.NextLevel.id = 6;
			play.StartMission();
			WinningConditions wc = play.Game.GetComponent<WinningConditions>();
			play.Do("click ButtonPause");
			Assert.Contains("PopupPause", play.Screen);
			float left = wc.TimeLeft();
			// While paused, the match is refused and 5 seconds pass without the time left
			// changing.
			Assert.NotEqual(string.Empty, play.Do("match blue vertical", "wait 5"));
			Assert.Equal(left, wc.TimeLeft());
			play.Do("click ButtonReprendre", "wait 1");
			Assert.DoesNotContain("PopupPause", play.Screen);
			Assert.True(wc.TimeLeft() < left);
			Assert.Equal(string.Empty, play.Do("match blue vertical"));
			// Pause can be opened again after resuming.
			play.Do("click ButtonPause");
			Assert.Contains("PopupPause", play.Screen);
		}
	}
}
