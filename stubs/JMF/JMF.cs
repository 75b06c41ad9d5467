// Plain stand-in for the match-3 board engine (outside code, not served here). It has no grid:
// the host's moves (a match, a special combo, collecting what the refill brought) do with the
// game's classes what the board did: count goals, score, spawn letters and bonuses, and end the
// level on goals, time or moves.
using System.Collections.Generic;
using UnityEngine;

public static class JMFUtils {
	public static GameManager gm;				//the board that plays now
	public static WinningConditions wc;			//the level's end conditions
}

public static class JMFRelay {
	public static bool boardisMoving;
}

/// <summary>
/// One board (panelGame or panelGameFury); the board whose panel is enabled last plays.
/// </summary>
public class GameManager : MonoBehaviour {
	public bool isClearMode = true;
	public bool canMove = true;
	public bool DestroyInMarquedTime;
	public int nbrScoreShown;
	public bool canFuryMode = true;
	public int ScoreBonus = 1;
	public List<int> lettersOnBoard = new List<int>();
	public List<int> bonusesOnBoard = new List<int>();

	void OnEnable () {
		JMFUtils.gm = this;
	}

	/// <summary>
	/// Pieces never stay moving on this board.
	/// </summary>
	public bool CheckIfThereAreStillMoves () {
		return false;
	}

	public void FuryModeEndStart (bool start) {
		JMFUtils.gm = this;
		isClearMode = false;
	}

	public void ForceClearMode () {
		isClearMode = false;
	}

	/// <summary>
	/// The player lines up n pieces of a colour; false when the board takes no move now.
	/// </summary>
	public bool Match (typeMatch colour, orientation direction, int n) {
		if (!CanPlay()) {
			return false;
		}
		MissionsController().CheckMission(false, combo.noComb, colour, direction);
		Played(n * 10 * ScoreBonus);
		return true;
	}

	public bool Combo (combo comb) {
		if (!CanPlay()) {
			return false;
		}
		MissionsController().CheckMission(true, comb, typeMatch.defaultColor, orientation.both);
		Played(100 * ScoreBonus);
		return true;
	}

	/// <summary>
	/// The player takes the letters and bonuses that the refills brought.
	/// </summary>
	public void Collect () {
		GameController gc = GameController();
		foreach (int letter in lettersOnBoard) {
			gc.bogaLetterCollected(letter);
		}
		foreach (int bonus in bonusesOnBoard) {
			gc.BonusCollected(bonus);
		}
		lettersOnBoard.Clear();
		bonusesOnBoard.Clear();
	}

	private bool CanPlay () {
		return canMove && !isClearMode && JMFUtils.wc != null && JMFUtils.wc.isPlaying && !GameController().isGameOver;
	}

	private void Played (int points) {
		JMFUtils.wc.score += points;
		JMFUtils.wc.moveUsed++;
		GameController gc = GameController();
		int letter = gc.GetLetterToSpawn();
		if (letter != -1) {
			lettersOnBoard.Add(letter);
		}
		int bonus = gc.SpawnBonus();
		if (bonus != -1) {
			bonusesOnBoard.Add(bonus);
		}
		JMFUtils.wc.CheckEnd();
	}

	private static GameController GameController () {
		return GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	private static MissionsController MissionsController () {
		return GameObject.FindGameObjectWithTag("MissionsController").GetComponent<MissionsController>();
	}
}

/// <summary>
/// Ends the level: every goal done wins; the time (timer + TimeBonus, none when the timer is 0) or
/// the moves (when hasMoveMax) running out loses. The clock stands during pause and fury mode.
/// </summary>
public class WinningConditions : MonoBehaviour {
	public bool pause;
	public float TimeBonus;
	public bool isPlaying;
	public long score;
	public int moveUsed;
	public float timeUsed;
	public int timeMax;
	public bool hasMoveMax;
	public int moveMax;
	private bool furyMode;

	void Awake () {
		JMFUtils.wc = this;
	}

	public void StartGame () {
		MissionsController mc = GameObject.FindGameObjectWithTag("MissionsController").GetComponent<MissionsController>();
		timeMax = mc.CurrentLevel.timer;
		hasMoveMax = mc.CurrentLevel.hasMoveMax;
		moveMax = mc.CurrentLevel.moveMax;
		HUDControllerGame.instance.setUPVisualMissionsRemaining(mc.missions);
		isPlaying = true;
	}

	public void ActivateDesactivateFuryMode () {
		furyMode = !furyMode;
	}

	public void BonusContinueAfterGameOver () {
		timeMax += 30;
		moveMax += 5;
		isPlaying = true;
	}

	public float TimeLeft () {
		return timeMax + TimeBonus - timeUsed;
	}

	void Update () {
		if (isPlaying && !pause && !furyMode && timeMax > 0) {
			timeUsed += Time.deltaTime;
			if (TimeLeft() <= 0) {
				End(false);
			}
		}
	}

	public void CheckEnd () {
		MissionsController mc = GameObject.FindGameObjectWithTag("MissionsController").GetComponent<MissionsController>();
		if (mc.CheckMissionLeft()) {
			End(true);
		} else if (hasMoveMax && moveUsed >= moveMax) {
			End(false);
		}
	}

	private void End (bool win) {
		isPlaying = false;
		GameController gc = GetComponent<GameController>();
		float multiplier = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>().MultiplierUser;
		if (!win) {
			gc.canContinue = true;
		}
		gc.GameOver(win, false, score, (long)(score * multiplier), 0);
	}
}
