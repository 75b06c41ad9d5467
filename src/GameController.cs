/*
 * Runs the game-side rules for letters, bonuses, frenzy mode, pause and game over. Collecting all
 * four distinct letters, or using a furyMode bonus, freezes moves and waits for an idle board
 * before the frenzy HUD animation. ActivateFuryMode then switches panels and schedules
 * DesactivateFuryMode after FuryModeTimer seconds, again waiting for an idle board. JMFUtils.gm
 * holds the shared board state, and isGameOver and pause gate most entry points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameController : MonoBehaviour {
	
	
	public User 							Player;
	private List<int> 						listLetterCollected;
	private List<int> 						listBonusSpawned;
	/// <summary>
	/// Static, so it is shared by every GameController and outlives scene loads until ReinitBoga
	/// clears it; it holds at most the values 0 to 3.
	/// </summary>
	private static List<int> 				listLetterSpawned = new List<int>();  //"BOGA"
	public List<Bonus> 						UsedBonus = new List<Bonus>();

	public GameObject 						panelGame;
	public GameObject						panelGameFury;
	public int 								BonusScore;
	public bool 							isFurryMode;
	public bool 							isGameOver;
	public int 								FuryModeTimer;
	
	private AudioPlayer 					audioScript;
	private bool 							pause;
	/// <summary>
	/// Set while a frenzy is pending or running, so neither the fourth letter nor a furyMode bonus
	/// can start a second one; only DesactivateFuryMode clears it.
	/// </summary>
	private bool 							lockFuryModeBonus;
	public bool 							canUseBonusScore;
	public bool 							canContinue;
	
	void Awake()
	{
		canUseBonusScore = true;
		FuryModeTimer = 10;
		isFurryMode = false;
		ReinitBoga();
	}
	
	/// <summary>
	/// Returns an unspawned letter 0 to 3, or -1 in frenzy or clear mode or once all four are out.
	/// The loop ends because fewer than four entries leave a free value; e.g. with 0, 2 and 3
	/// spawned it repeats until Range returns 1.
	/// </summary>
	public int GetLetterToSpawn()
	{
		if (!isFurryMode && !JMFUtils.gm.isClearMode && listLetterSpawned.Count < 4) {
			int letterNum = -1;
			do {
				letterNum = Random.Range (0, 4);
			} while (listLetterSpawned.Exists(o => o == letterNum));
			listLetterSpawned.Add(letterNum);
			return (letterNum);
		}
		return (-1);
	}
	
	public void ReinitBoga()
	{
		listLetterSpawned.Clear();
	}
	
	/// <summary>
	/// Returns 3 when Range(0,20) hits 5 (one in twenty), otherwise 0 or 1, because the integer
	/// upper bound is exclusive; returns -1 in frenzy or clear mode.
	/// </summary>
	public int SpawnBonus()
	{
		int bonusNum = -1;
		if (!isFurryMode && !JMFUtils.gm.isClearMode) {
			if (Random.Range (0, 20) == 5)
				bonusNum = 3;
			else
				bonusNum = Random.Range (0, 2);
			listBonusSpawned.Add(bonusNum);
		}
		return (bonusNum);
	}
	
	/// <summary>
	/// The lists are created here, so bogaLetterCollected and SpawnBonus need Start to have run.
	/// </summary>
	void Start () {
		canContinue = false;
		lockFuryModeBonus = false;
		BonusScore = 2;
		listLetterCollected = new List<int>();
		listBonusSpawned = new List<int>();
		panelGame.SetActive(false);
		panelGameFury.SetActive(false);
		Player = new User(GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>().Player);
		isGameOver = false;
		pause = false;
	}
	
	
	/// <summary>
	/// Repeated letters are ignored, so the count reaches 4 only when all four distinct letters are
	/// collected.
	/// </summary>
	public void bogaLetterCollected( int letterBoga)
	{
		if (isGameOver || isFurryMode || JMFUtils.gm.isClearMode || listLetterCollected.Exists(o => o == letterBoga))
			return;
		listLetterCollected.Add(letterBoga);
		if (audioScript == null)
		{		
			audioScript = GameObject.FindGameObjectWithTag("AudioSourceFX").GetComponent<AudioPlayer>();
		}
		audioScript.PlayLetterSound(letterBoga);
		HUDControllerGame.instance.ActivateLetter(letterBoga);
		if (listLetterCollected.Count == 4 && !lockFuryModeBonus)
		{
			lockFuryModeBonus = true;
			JMFUtils.gm.canMove = false;
			StartCoroutine(waitBeforeActivateModeFury(1.0f));
		}
	}
	
	public void BonusCollected(int BonusCollected)
	{
		// Because && binds tighter than ||, this returns after game over, or in frenzy or clear
		// mode once the board is idle with no moves left; otherwise the bonus is sent to the
		// server.
		if (isGameOver || (isFurryMode || JMFUtils.gm.isClearMode) && !JMFUtils.gm.DestroyInMarquedTime && JMFUtils.gm.nbrScoreShown <= 0 && !JMFUtils.gm.CheckIfThereAreStillMoves())
			return; // On rajoute pas les bonus dans ces cas
		ConnectionController.instance.RequestAddBonus(FB.UserId, FB.AccessToken, fromIntToStringBonus(BonusCollected));
	}
	
	private string fromIntToStringBonus(int i)
	{
		switch (i) {
			case 0:
				return "X1";
			case 1:
				return "X2";
			case 2:
				return "X3";
			case 3:
				return "X4";
			default:
				return "X4";
		}
	}
	
	/// <summary>
	/// Re-checks every 0.2 s through a new coroutine until the board is idle and frenzy is allowed,
	/// then starts the HUD animation; isFurryMode is not set here.
	/// </summary>
	IEnumerator waitBeforeActivateModeFury(float timer)
	{
		yield return new WaitForSeconds(timer);
		if (JMFRelay.boardisMoving || !JMFUtils.gm.canFuryMode || JMFUtils.gm.DestroyInMarquedTime || JMFUtils.gm.nbrScoreShown > 0 || JMFUtils.gm.CheckIfThereAreStillMoves())
			StartCoroutine(waitBeforeActivateModeFury(0.2f));
		else
		{
			yield return new WaitForSeconds(0.3f);
			HUDControllerGame.instance.StartAnimationFuryMode();
		}
	}
	public void ActivateFuryMode()
	{
		if (isGameOver || pause)
			return ;
		JMFUtils.gm.canMove = true;
		isFurryMode = true;
		GetComponent<WinningConditions>().ActivateDesactivateFuryMode();
		panelGame.SetActive(false);
		panelGameFury.SetActive(true);
		panelGameFury.GetComponent<GameManager>().FuryModeEndStart(true);
		// A running score bonus keeps its BonusScore multiplier (2) across the panel switch;
		// otherwise the multiplier is 1.
		if (canUseBonusScore == false)
			JMFUtils.gm.ScoreBonus = BonusScore;
		else
			JMFUtils.gm.ScoreBonus = 1;
		StartCoroutine(waitBeforeDesactiveModeFury(FuryModeTimer));
		StartCoroutine(timerFuryMode(FuryModeTimer));
	}
	
	IEnumerator waitBeforeDesactiveModeFury(float timer)
	{
		yield return new WaitForSeconds(timer);
		// Moves are frozen first, so no new move starts while the end of frenzy waits for the
		// board to settle.
		JMFUtils.gm.canMove = false;
		if (JMFRelay.boardisMoving || !JMFUtils.gm.canFuryMode || JMFUtils.gm.DestroyInMarquedTime || JMFUtils.gm.nbrScoreShown > 0 || JMFUtils.gm.CheckIfThereAreStillMoves())
			StartCoroutine(waitBeforeDesactiveModeFury(0.2f));
		else
		{
			yield return new WaitForSeconds(0.4f);
			// Checked a second time after the 0.4 s pause, since the board may have started moving
			// again meanwhile; while the game is paused it is checked again until it resumes.
			if (pause || JMFRelay.boardisMoving || !JMFUtils.gm.canFuryMode || JMFUtils.gm.DestroyInMarquedTime || JMFUtils.gm.nbrScoreShown > 0 || JMFUtils.gm.CheckIfThereAreStillMoves())
				StartCoroutine(waitBeforeDesactiveModeFury(0.5f));
			else
				DesactivateFuryMode();
		}
	}
	
	public void DesactivateFuryMode()
	{
		// After game over frenzy is not ended here and the retry chain stops, so isFurryMode stays
		// true; while paused the retry chain waits for the resume before calling this.
		if (isGameOver || pause)
			return ;
		HUDControllerGame.instance.DesactiveFuryModeMessage();
		JMFUtils.gm.canMove = true;
		isFurryMode = false;
		GetComponent<WinningConditions>().ActivateDesactivateFuryMode();
		// Letters are reset in both the HUD and the lists so a new four-letter cycle can begin.
		HUDControllerGame.instance.InitLettersJalmeno();
		listLetterCollected.Clear();
		ReinitBoga();
		panelGame.SetActive(true);
		panelGame.GetComponent<GameManager>().FuryModeEndStart(false);
		if (canUseBonusScore == false)
			JMFUtils.gm.ScoreBonus = BonusScore;
		else
			JMFUtils.gm.ScoreBonus = 1;
		panelGameFury.SetActive(false);
		lockFuryModeBonus = false;
	}
	
	/// <summary>
	/// Ignored after game over; freezes moves when a board manager exists.
	/// </summary>
	public void ActivatePause()
	{
		if (isGameOver)
			return ;
		pause = true;
		if (JMFUtils.gm != null)
			JMFUtils.gm.canMove = false;
		GetComponent<WinningConditions>().pause = true;
	}
	
	public void DesactivePause()
	{
		if (isGameOver)
			return ;
		pause = false;
		if (JMFUtils.gm != null)
			JMFUtils.gm.canMove = true;
		GetComponent<WinningConditions>().pause = false;
	}
	
	/// <summary>
	/// Counts down one per second through chained coroutines; e.g. 10 gives eleven one-second
	/// waits. The count is stored nowhere.
	/// </summary>
	IEnumerator timerFuryMode(int timer)
	{
		yield return new WaitForSeconds(1f);
		if (timer > 0)
		{
			timer--;
			StartCoroutine(timerFuryMode(timer));
		}
	}
	
	/// <summary>
	/// Each accepted bonus is tallied in UsedBonus by nameBonus (a new copy with qte 1 on first
	/// use, else qte incremented) and one is taken from the player's matching entry; the HUD list
	/// is refreshed even when nothing was accepted.
	/// </summary>
	public void ActivateBonus(Bonus bonusToActivate)
	{
		switch (bonusToActivate.fromStringToBonusType()) {
		case BonusType.timer30:
			if (!isGameOver)
			{
				// Adds 30 seconds, as timer60 below adds 60.
				GetComponent<WinningConditions>().TimeBonus += 30;
	
				if (UsedBonus.Exists(o => o.nameBonus == bonusToActivate.nameBonus))
				{
					UsedBonus.Find(o => o.nameBonus == bonusToActivate.nameBonus).qte++; //incremente qty
				}
				else
				{
					bonusToActivate.qte = 1;
					UsedBonus.Add(new Bonus(bonusToActivate));
				}
				HUDControllerGame.instance.ActivateTweekBonus(BonusType.timer30);
				Player.Bonuses.Find(o => o.nameBonus == bonusToActivate.nameBonus).qte--;  //Decremente qty du player
			}
			break;
		case BonusType.timer60:
		if (!isGameOver)
			{	
			GetComponent<WinningConditions>().TimeBonus += 60;
			
				if (UsedBonus.Exists(o => o.nameBonus == bonusToActivate.nameBonus))
				{
					UsedBonus.Find(o => o.nameBonus == bonusToActivate.nameBonus).qte++; //incremente qty
				}
				else
				{
					bonusToActivate.qte = 1;
					UsedBonus.Add(new Bonus(bonusToActivate));
				}
				Player.Bonuses.Find(o => o.nameBonus == bonusToActivate.nameBonus).qte--;  //Decremente qty du player	
			}
			break;
		case BonusType.score:
		// Only one score bonus at a time: canUseBonusScore stays false until stopBonusScore resets
		// it 30 s later.
		if (!isGameOver && canUseBonusScore)
		{	
			JMFUtils.gm.ScoreBonus = BonusScore;
			canUseBonusScore = false;
				if (UsedBonus.Exists(o => o.nameBonus == bonusToActivate.nameBonus))
				{
					UsedBonus.Find(o => o.nameBonus == bonusToActivate.nameBonus).qte++; //incremente qty
				}
				else
				{
					bonusToActivate.qte = 1;
					UsedBonus.Add(new Bonus(bonusToActivate));
				}
				Player.Bonuses.Find(o => o.nameBonus == bonusToActivate.nameBonus).qte--;  //Decremente qty du player
				HUDControllerGame.instance.ActivateTweekBonus(BonusType.score);
				StartCoroutine(stopBonusScore());
			}
			break;
		case BonusType.furyMode:
			if (!isFurryMode && !lockFuryModeBonus)
			{
				lockFuryModeBonus = true;
				JMFUtils.gm.canMove = false;
				StartCoroutine(waitBeforeActivateModeFury(1.0f));
				if (UsedBonus.Exists(o => o.nameBonus == bonusToActivate.nameBonus))
				{
					UsedBonus.Find(o => o.nameBonus == bonusToActivate.nameBonus).qte++; //incremente qty
				}
				else
				{
					bonusToActivate.qte = 1;
					UsedBonus.Add(new Bonus(bonusToActivate));
				}
				Player.Bonuses.Find(o => o.nameBonus == bonusToActivate.nameBonus).qte--;  //Decremente qty du player
			}
			break;
		// Any other type acts as a continue, accepted only after game over while canContinue is
		// set; clearing both flags makes it work once.
		default:
			if (isGameOver && canContinue)
			{
				isGameOver = false;
				canContinue = false;
				GetComponent<WinningConditions>().BonusContinueAfterGameOver();
				if (UsedBonus.Exists(o => o.nameBonus == bonusToActivate.nameBonus))
				{
					UsedBonus.Find(o => o.nameBonus == bonusToActivate.nameBonus).qte++; //incremente qty
				}
				else
				{
					bonusToActivate.qte = 1;
					UsedBonus.Add(new Bonus(bonusToActivate));
				}
				Player.Bonuses.Find(o => o.nameBonus == bonusToActivate.nameBonus).qte--;  //Decremente qty du player
				HUDControllerGame.instance.DesactivePopupGameOver();
			}
			break;
		}
		HUDControllerGame.instance.SetBonus(Player.Bonuses);
	}
	
	/// <summary>
	/// Restores the multiplier to 1 after 30 s, even if a frenzy started meanwhile.
	/// </summary>
	IEnumerator stopBonusScore()
	{
		yield return new WaitForSeconds(30.0f);
		canUseBonusScore = true;
		JMFUtils.gm.ScoreBonus = 1;
	}
	
	public void GameOver(bool win, bool cheat, long score, long scoreWithMultiplyer, long scoreCheater)
	{
		// Setting isGameOver blocks letter collection, pause changes and frenzy toggling.
		isGameOver = true;
		HUDControllerGame.instance.DesactiveFuryModeMessage();
		AllGameController.instance.GameOver(UsedBonus, win, cheat, score, scoreWithMultiplyer, scoreCheater);
	}
	
	
}
