using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Persistent controller for the whole game: it sends the UI events, starts the life-consume
/// requests and counts down to the next life.
/// </summary>
public class AllGameController : MonoBehaviour
{
	public static AllGameController instance;							//instance
	
	
	private MissionsController mc;										//MissionsController
	private UserManager userMan;										//UserManager
	private ConnectionController cc;									//ConnectionController
	private FacebookController fbController;							//FacebookController
	
	public bool backFromGame;											//Return from the game to show off the pyramid
	
	public bool popupNoMoreLife;										//popup no more life available
	
	public bool Replay;													//is replay from game
	
	public bool NoConnexion;											//the player no have connection
	
	public bool update;													//if we need to update
	
	
	public int nbrLifeActuel;											//nbr life actual
	public float TimeStart;												//Time start
	/// <summary>
	/// Seconds left for the next life; Awake sets it to zero, so 1200 here is overridden by
	/// StartFakeCalcul.
	/// </summary>
	public float TimeUp = 1200;					//Time by second		//Time up for one live
	public float currentTime;											//currentTime
	public string currentTimeLifeLabel = string.Empty;					//currentTimeLifeLabel for show off
	
	/// <summary>
	/// Full wait for one life, used after the first, server-given wait has run out.
	/// </summary>
	private float defaultTimeUP;				//default time up for one life
	private bool calculLife;											//is calcul life
	
	
	
	//Event for the UI
	//Event errors
	public delegate void EventError(TypePopupError type, SimpleJSON.JSONNode responseJson = null);
	public event EventError PopupErrorEvent;
	
	public delegate void EventInfo(TypePopupInfo type, SimpleJSON.JSONNode responseJson = null);
	public event EventInfo PopupInfoEvent;
	
	public delegate void EventDesactivePopup();
	public event EventDesactivePopup PopupInfoEventDesactive;
	
	public event EventDesactivePopup PopupErrorEventDesactive;
	
	public delegate void EventDesactiveButton();
	public event EventDesactiveButton DesactiveButtonEvent;
	
	public event EventDesactiveButton ActiveButtonEvent;
	
	public delegate void EventActivateLoadingScene();
	public event EventActivateLoadingScene ActivateLoadingScene;
	
	public event EventActivateLoadingScene DesactiveLoadingScene;
	
	public delegate void EventLifeFakeCalcul(int nbrLife);
	public event EventLifeFakeCalcul FakeCalculLife;
	
	
	
	//when error we send an event
	public void FireEventError(TypePopupError type, SimpleJSON.JSONNode responseJson = null){
		if(PopupErrorEvent != null){
			PopupErrorEvent(type, responseJson);
		}
	}
	
	//if like page for 100% live
	public delegate void EventLikePage(bool success);
	public event EventLikePage LikePageEvent;
	public void FireEventLikePage(bool success){
		if(LikePageEvent != null){
			LikePageEvent(success);
		}
	}
	
	public void FireEventInfo(TypePopupInfo type, SimpleJSON.JSONNode responseJson = null){
		if(PopupInfoEvent != null){
			PopupInfoEvent(type, responseJson);
		}
	}
	
	public void FireEventErrorDesactive(){
		if(PopupErrorEventDesactive != null){
			PopupErrorEventDesactive();
		}
	}
	
	public void AffichePopupUpdate(){
		update = false;
		
		if(Application.loadedLevelName != "MenuScene"){
			Application.LoadLevel("MenuScene");
		}else{
			HudControllerScene.instance.PopupUpdate();
		}
	}
	
	public void FireEventInfoDesactive(){
		if(PopupInfoEventDesactive != null){
			PopupInfoEventDesactive();
		}
	}
	
	/// <summary>
	/// true locks every subscribed button, false unlocks them.
	/// </summary>
	public void FireEventDesactive(bool isForDesactive){
		if(isForDesactive){
			if(DesactiveButtonEvent != null){
				DesactiveButtonEvent();
			}
		}else{
			if(ActiveButtonEvent != null){
				ActiveButtonEvent();
			}
		}
	}
	
	/// <summary>
	/// The flag is reversed compared with its name: false shows the loading screen, true hides it.
	/// </summary>
	public void FireEventLoadingScene(bool isForDesactive){
		if(isForDesactive == false){
			if(ActivateLoadingScene != null){
				ActivateLoadingScene();
			}
		}else{
			if(DesactiveLoadingScene != null){
				DesactiveLoadingScene();
			}
		}
	}
	
	
	
	void Awake(){
		// Only the first instance survives scene loads; copies created when a scene is reloaded
		// destroy themselves.
		if(instance == null){	
			update = true;
			
			DontDestroyOnLoad(gameObject);
			instance = this;
			
			backFromGame = false;
			popupNoMoreLife = false;
			
			NoConnexion = false;
			
			Replay = false;
			
			nbrLifeActuel = 0;
			
			TimeUp = 0.0f;
			// Real time is used so the life timer ignores the time scale and keeps running while
			// the game is paused.
			TimeStart = Time.realtimeSinceStartup;
			currentTime = 0;
			
			defaultTimeUP = 1200;
			
			calculLife = false;
			currentTimeLifeLabel = string.Empty;
		}else{
			Destroy(gameObject);
		}
	}
	
	
	// Use this for initialization
	void Start () {
		mc = GameObject.FindGameObjectWithTag("MissionsController").GetComponent<MissionsController>();
		userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
		cc = GameObject.FindGameObjectWithTag("ConnectionController").GetComponent<ConnectionController>();
		fbController = GameObject.FindGameObjectWithTag("FacebookController").GetComponent<FacebookController>();
	}
	
	
	//Button Jouer pressed
	public void PlayButton(){
		//request for consume live
		FireEventLoadingScene(false);
		// References are fetched again if this runs before Start has cached them.
		if(userMan == null){
			userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
		}
		if(cc == null){
			cc = GameObject.FindGameObjectWithTag("ConnectionController").GetComponent<ConnectionController>();
		}
		
		cc.RequestConsumeLife(userMan.Player.Id, FB.AccessToken);
	}
	
	//Button replay pressed
	public void ReplayButton(){
		//request for consume live
		FireEventLoadingScene(false);
		
		if(userMan == null){
			userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
		}
		if(cc == null){
			cc = GameObject.FindGameObjectWithTag("ConnectionController").GetComponent<ConnectionController>();
		}
		
		// Set before the request so the result handler knows it comes from a replay.
		Replay = true;
		Debug.Log(userMan.Player.Id);
		cc.RequestConsumeLife(userMan.Player.Id, FB.AccessToken);
	}
	
	//Button next mission pressed
	public void PlayNextButton(){
		//request for consume live
		FireEventLoadingScene(false);
		
		if(userMan == null){
			userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
		}
		if(cc == null){
			cc = GameObject.FindGameObjectWithTag("ConnectionController").GetComponent<ConnectionController>();
		}
		
		cc.RequestConsumeLife(userMan.Player.Id, FB.AccessToken);
	}
	
	
	
	//Method called by GameController when the game is over and no more continue
	public void GameOver(List<Bonus> BonusUsed, bool win, bool cheat, long score, long scoreWithMultiplyer, long scoreCheat){
		//create a level with the informations
		Level level = new Level();
		level.cheat = cheat;
		level.win = win;
		level.score = score;
		level.scoreCheat = scoreCheat;
		level.nbr = userMan.Player.NextLevel.id;
		
		
		//update player score here for the actual mission set of when we receive the information of request completed level (2)
		if(win){
			userMan.Player.Score = userMan.Player.Score + (int)scoreWithMultiplyer;
		}
		
		SaveScore(userMan.Player.Score);
		
		//popup for show the score
		HUDControllerGame.instance.AfficherPopupGameOver(win, cheat, scoreWithMultiplyer, userMan.Player.Score, userMan.Player.NextLevel.id);
		
		//send Completed level information and update objective
		if(cc == null){
			cc = GameObject.FindGameObjectWithTag("ConnectionController").GetComponent<ConnectionController>();
		}
		// Sent last, after the popup is shown, so the UI does not wait for the server.
		cc.RequestSendCompletedLevelInfo(userMan.Player.Id, level, BonusUsed, FB.AccessToken);
	}
	
	
	public void SaveScore(int score){
		Dictionary<string, string> formData = new Dictionary<string, string>();
		formData.Add("score", score.ToString());
		// Posts the total score to the Facebook scores endpoint; the callback ignores the result.
		FB.API("/me/scores", Facebook.HttpMethod.POST, CallbackSaveScore, formData);
	}
	
	public void CallbackSaveScore(FBResult result){
	}
	
	
	//show off timer
	private string formatTimer(int timeSecond){
		// Returns mm:ss with leading zeros, for example 75 -> "01:15" and 7 -> "00:07"; there is
		// no hour field, so 3600 -> "60:00".
		string text = string.Empty;
		
		if(timeSecond < 10){
			text = "00:0" + timeSecond.ToString();
		}else if(timeSecond < 60){
			text = "00:" + timeSecond.ToString();
		}else{
			int minute = 0;
			int second = 0;
			
			minute = timeSecond / 60;
			second = timeSecond - (minute * 60);
			
			if(minute < 10){
				text = "0" + minute + ":";
			}else{
				text = minute + ":";
			}
			
			if(second < 10){
				text = text + "0" + second;
			}else{
				text = text + second;
			}
		}
		
		return text;
	}
	
	
	//start fake calcul life
	public void StartFakeCalcul(UserLife life){
		// A count of 5 or more counts as full: no timer runs and the label is cleared.
		nbrLifeActuel = life.nbrLife;

		if(nbrLifeActuel < 5){
			// The first wait comes from the server because the life may already be partly
			// recovered.
			TimeUp = life.timeLifeUP;
		
			currentTime = TimeUp;
			currentTimeLifeLabel = formatTimer(Mathf.CeilToInt(currentTime));
			TimeStart = Time.realtimeSinceStartup;
		
			calculLife = true;
		}else{
			if(FakeCalculLife != null){
				FakeCalculLife(nbrLifeActuel);
			}
			
			calculLife = false;
			currentTimeLifeLabel = string.Empty;
		}
	}
	
	
	//Update for calcul the life in realTime
	void FixedUpdate(){
		if(calculLife){
			// Remaining = start + wait - now; for example start 100, wait 1200 and now 400 leave
			// 900 s, shown as "15:00".
			if(TimeStart + TimeUp - Time.realtimeSinceStartup >= 0){
				currentTime = TimeStart + TimeUp - Time.realtimeSinceStartup;
				currentTimeLifeLabel = formatTimer(Mathf.CeilToInt(currentTime));
			}else{
				// Below 4 lives another full wait is started from the end of the last one, so time
				// spent away still counts; at 4 the gained life fills the count and the timer stops.
				if(nbrLifeActuel < 4){
					TimeStart = TimeStart + TimeUp;
					TimeUp = defaultTimeUP;
					
					currentTime = TimeStart + TimeUp - Time.realtimeSinceStartup;
					currentTimeLifeLabel = formatTimer(Mathf.CeilToInt(currentTime));
					
					nbrLifeActuel++;
					// Keeps the count at 5 at most.
					if(nbrLifeActuel >= 5){
						nbrLifeActuel = 5;
					}
					//Event callback
					if(FakeCalculLife != null){
						FakeCalculLife(nbrLifeActuel);
					}
				}else{
					nbrLifeActuel++;
					//Event callback
					if(FakeCalculLife != null){
						FakeCalculLife(nbrLifeActuel);
					}
					currentTimeLifeLabel = string.Empty;
					calculLife = false;
				}
			}
		}
	}
}
