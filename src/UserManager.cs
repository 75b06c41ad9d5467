/*
 * Keeps the player's state across scenes, built from server JSON: the player record, three
 * leaderboards, friend life requests, requested friend ids and active codes. Each response handler
 * clears and rebuilds its lists from the reply, and SetupInfoUserFromServer is shared for lives,
 * requests and bonuses. Some handlers then drive the game flow by raising error or info popups,
 * starting or replaying a mission, or loading the menu scene.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class UserManager : MonoBehaviour {
	public List<string> listCode = new List<string>();

	/// <summary>
	/// Static, so the first instance is kept across scene loads and any later instance destroys its
	/// own object in Awake.
	/// </summary>
	private static bool createdUM = false;
	public User Player = new User();

	public List<LeaderBoardUser> leaderboard = new List<LeaderBoardUser>();
	public List<LeaderBoardUser> leaderboardWeekly = new List<LeaderBoardUser>();
	public List<LeaderBoardUser> leaderboardFriend = new List<LeaderBoardUser>();
	public List<requests> listRequests = new List<requests>();
	public List<string> listUserRequested = new List<string>();


	private char[] trimChar;

	public float MultiplierUser;
	private void Awake() {

		if(!createdUM){
			DontDestroyOnLoad(this.gameObject);
			createdUM = true;
		}
		else {
			Destroy (this.gameObject);
		}
		trimChar = new char[1] { '"' };
	}
	/// <summary>
	/// Resets lives locally to 5 with timeLifeUP at 0 and passes the new life object to
	/// StartFakeCalcul.
	/// </summary>
	public void AddLife(){
		Player.Life = new UserLife();
		Player.Life.nbrLife = 5;
		Player.Life.timeLifeUP = 0;
		AllGameController.instance.StartFakeCalcul (Player.Life);
	}

	public void UserReceived(JSONNode responseJson) {
		Player = new User(responseJson);
		AllGameController.instance.StartFakeCalcul (Player.Life);
		Player.Picture = FacebookController.instance.profilePicLink;
		Player.NextLevel = new LevelUser (responseJson ["config"] ["next_level"]);
		listUserRequested.Clear ();
		for (int i = 0; i < responseJson ["requested_friends"].Count; i++) {
			listUserRequested.Add (responseJson ["requested_friends"][i]);
		}
		listRequests.Clear ();
		for (int i = 0; i < responseJson ["friends_requests"].Count; i++) {
			listRequests.Add(new requests(responseJson ["friends_requests"][i]));
		}
		listCode.Clear();
		for (int i = 0; i < responseJson ["active_codes"].Count; i++) {
			listCode.Add(responseJson ["active_codes"][i].Value.Trim(trimChar));
		}
		CheckLikedPage ();
		// Each active code adds 1/48 to the multiplier: 0 codes give 1, 12 give 1.25 and 48 give
		// 2. The float cast keeps the division from truncating to 0.
		MultiplierUser = 1+(float)listCode.Count/48;
	}

	public void CheckLikedPage(){
		// Without a recorded page like, the check is passed to FacebookController; with one, the
		// like button is hidden when a HUD exists.
		if (!Player.LikedPage) {
			FacebookController.instance.CheckPageLike ();
		} else {
			if(HudControllerScene.instance != null){
				HudControllerScene.instance.AfficheButtonLikePage(false);
			}
		}
	}

	public void SetupInfoUserFromServer(JSONNode responseJson) {
		Player.Life = new UserLife(responseJson["life"]);
		AllGameController.instance.StartFakeCalcul (Player.Life);
		listUserRequested.Clear ();
		for (int i = 0; i < responseJson ["requested_friends"].Count; i++) {
			listUserRequested.Add (responseJson ["requested_friends"][i]);
		}
		listRequests.Clear ();
		for (int i = 0; i < responseJson ["friends_requests"].Count; i++) {
			listRequests.Add(new requests(responseJson ["friends_requests"][i]));
		}
		Player.Bonuses.Clear();
		for (int i = 0; i < responseJson ["bonuses"].Count; i++) {
			Player.Bonuses.Add(new Bonus(responseJson ["bonuses"][i]));
		}

	}

	public void ResponceLevelComplete(JSONNode responseJson, bool isCheater) {
		// The cheat popup opens only when the server flags cheating and isCheater is false. In
		// both cases the next level and user info are refreshed.
		if (responseJson ["cheat"].AsBool && !isCheater) {
			HUDControllerGame.instance.AfficherPopupGameOver(false, true, 0, 0, 0);
		}
		Player.NextLevel = new LevelUser (responseJson ["next_level"]);
		SetupInfoUserFromServer (responseJson);
	}

	public void ResponceBonusCode(JSONNode responseJson) {
		// FAIL maps USED_CODE, MALFORMED_CODE and any other message to three different error
		// popups. SUCCESS shows an info popup and rebuilds user info and codes. Any other status
		// does nothing.
		if (responseJson ["status"].Value.Trim(trimChar) == "FAIL") {
			if (responseJson ["message"].Value.Trim(trimChar) == "USED_CODE") {
				AllGameController.instance.FireEventError(TypePopupError.SendBonusCodeNotAllowed, responseJson);
			} else if (responseJson ["message"].Value.Trim(trimChar) == "MALFORMED_CODE") {
				AllGameController.instance.FireEventError(TypePopupError.SendBonusCodeMalformed, responseJson);
			}
			else {
				AllGameController.instance.FireEventError(TypePopupError.SendBonusCodeError, responseJson);
			}
		} else if (responseJson ["status"].Value.Trim(trimChar) == "SUCCESS") {
			AllGameController.instance.FireEventInfo(TypePopupInfo.codeBonusAllowed, responseJson);
			SetupInfoUserFromServer (responseJson);
			listCode.Clear();
			for (int i = 0; i < responseJson ["active_codes"].Count; i++) {
				listCode.Add(responseJson ["active_codes"][i].Value.Trim(trimChar));
			}
			MultiplierUser = 1+(float)listCode.Count/48;
		}
	}

	public void responceConsumeLife(JSONNode responseJson) {
		// User info is refreshed before the status is read, so the life data is current for both
		// outcomes.
		SetupInfoUserFromServer (responseJson);
		if (responseJson ["status"].Value.Trim(trimChar) == "NO_LIFE") {
			// In the menu scene the no-life message is shown directly; from any other scene, flags
			// are set on AllGameController and the menu is loaded.
			if(Application.loadedLevelName == "MenuScene"){
				AllGameController.instance.Replay = false;
				HudControllerScene.instance.AfficheMessageNoMoreLife();
			}else{
				AllGameController.instance.backFromGame = true;
				AllGameController.instance.Replay = false;
				AllGameController.instance.popupNoMoreLife = true;
				Application.LoadLevel("MenuScene");
			}
			DebugController.instance.Log("WaitForRequestConsumeLife no life status : " + responseJson["status"].Value.Trim(trimChar));
		} else if (responseJson ["status"].Value.Trim(trimChar) == "SUCCESS") {
			if(!AllGameController.instance.Replay){
				// Range(0, 2) returns 0 or 1, so the second argument is true about half the time.
				GameObject.FindGameObjectWithTag("MissionsController").GetComponent<MissionsController>().StartMission(Player.NextLevel, UnityEngine.Random.Range(0,2)==1);
			}else{
				GameObject.FindGameObjectWithTag("MissionsController").GetComponent<MissionsController>().ReplayMission();
				AllGameController.instance.Replay = false;
			}
		}
	}

	public void ResponceLeaderboard(JSONNode responseJson) {
		leaderboard.Clear ();
		leaderboardWeekly.Clear ();
		leaderboardFriend.Clear ();
		// Rank comes from the position in the server array, starting at 1.
		for (int i = 0; i < responseJson["global"].Count; i++){
			LeaderBoardUser o = new LeaderBoardUser(responseJson ["global"] [i]);
			o.Rank = i + 1;
			leaderboard.Add (o);
		}
		for (int i = 0; i < responseJson["weekly"].Count; i++){
			LeaderBoardUser o = new LeaderBoardUser(responseJson ["weekly"] [i]);
			o.Rank = i + 1;
			leaderboardWeekly.Add (o);
		}
		for (int i = 0; i < responseJson["friends"].Count; i++){
			LeaderBoardUser o = new LeaderBoardUser(responseJson ["friends"] [i]);
			o.Rank = i + 1;
			leaderboardFriend.Add (o);
		}
		// If the player is missing from a non-empty global list, its last entry is dropped and the
		// player is appended from the reply's user node, so the length stays the same. With an
		// empty list, the player becomes the only entry.
		if(leaderboard.Count > 0) {
			if(!leaderboard.Exists(o=> o.Id == Player.Id)){
				leaderboard.RemoveAt(leaderboard.Count - 1);
				LeaderBoardUser o = new LeaderBoardUser(responseJson["user"]);
				o.Id = Player.Id;
				o.Score = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager> ().Player.Score;
				leaderboard.Add (new LeaderBoardUser(o));
			}
		}
		else {
			LeaderBoardUser o = new LeaderBoardUser(responseJson["user"]);
			o.Id = Player.Id;
			o.Score = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager> ().Player.Score;
			leaderboard.Add (new LeaderBoardUser(o));
		}
		// The leaderboard HUD opens only after all three lists are rebuilt.
		HudControllerScene.instance.ActivateLeaderBoard (true);
	}

	public void SaveFormulaire(string NamePlayer, string FirstName, string Email, string CIN, string NTel, string Age, string sexe) {
		Player.FirstName = FirstName;
		Player.LastName = NamePlayer;
		Player.Mail = Email;
		Player.CIN = CIN;
		Player.Phone = NTel;
		// int.Parse throws on non-numeric text, and in that case the profile request below is not
		// sent.
		Player.Age = int.Parse (Age);
		if (sexe== "M") {
			Player.Gender = UserGender.M;
		} else {
			Player.Gender = UserGender.F;
		}

		ConnectionController.instance.RequestSendUserProfile(Player, FB.AccessToken);
	}
}
