using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Facebook side of the game: login, profile picture, friends, page like and life requests; only
/// the first instance survives scene loads.
/// </summary>
public class FacebookController : MonoBehaviour {

	public static FacebookController instance;
	/// <summary>
	/// This static flag is never reset, so after the first instance every later copy destroys
	/// itself.
	/// </summary>
	private static bool createdFC = false;

	public const string idPageFacebook = "300000000000001";		//la page Facebook du jeu

	public string profilePicLink;									//url photo du joueur
	public List<FacebookFriendsInfo> friendsInfoList = new List<FacebookFriendsInfo>();

	private UserManager userMan;
	private List<string> listIdFriends = new List<string>();		//les amis Facebook (friendsInfoList garde aussi les autres joueurs du classement)

	void Awake() {
		if(!createdFC){
			DontDestroyOnLoad(this.gameObject);
			createdFC = true;
			instance = this;
		}else{
			Destroy(this.gameObject);
		}
	}

	void Start () {
		FB.Init(OnInitComplete);
	}

	private void OnInitComplete(){
		if(!FB.IsLoggedIn){
			HudControllerScene.instance.AfficheFBLoginScreen();
		}
	}

	//Button ButtonFBConnect
	public void ConnectFB(){
		// Permissions are asked as one comma-separated string.
		FB.Login("email,user_friends,user_likes,publish_actions", LoginCallback);
	}

	private void LoginCallback(FBResult result){
		// Hidden in both cases: the OK of the FBConnect error shows it again.
		HudControllerScene.instance.DesactiveFBLoginScreen();
		if(result.Error == null && FB.IsLoggedIn){
			// The picture comes first: UserReceived copies profilePicLink into the player.
			FB.API("/me/picture", Facebook.HttpMethod.GET, PictureCallback);
		}else{
			AllGameController.instance.FireEventError(TypePopupError.FBConnect);
		}
	}

	private void PictureCallback(FBResult result){
		if(result.Error == null){
			// On error profilePicLink keeps its old value, and the user is requested anyway.
			profilePicLink = JSON.Parse(result.Text)["data"]["url"].Value;
		}
		ConnectionController.instance.RequestGetUser(FB.UserId, FB.AccessToken);
	}

	//Liste d'amis puis leaderboard
	public void TakeFriendsList(){
		FB.API("/me/friends", Facebook.HttpMethod.GET, FriendsCallback);
	}

	private void FriendsCallback(FBResult result){
		if(result.Error == null){
			JSONNode data = JSON.Parse(result.Text)["data"];
			// The friend ids are rebuilt on each call, while friendsInfoList only grows.
			listIdFriends.Clear();
			for(int i = 0; i < data.Count; i++){
				FacebookFriendsInfo fi = new FacebookFriendsInfo(data[i]);
				// Entries already there keep their downloaded textures.
				if(!friendsInfoList.Exists(o => o.id == fi.id)){
					friendsInfoList.Add(fi);
				}
				listIdFriends.Add(fi.id);
			}
			ConnectionController.instance.RequestLeaderboard(GetUserManager().Player.Id, FB.AccessToken, listIdFriends);
		}else{
			Debug.Log("TakeFriendsList fail " + result.Error);
		}
	}

	//Le joueur aime-t-il la page ?
	public void CheckPageLike(){
		FB.API("/me/likes/" + idPageFacebook, Facebook.HttpMethod.GET, LikeCallback);
	}

	private void LikeCallback(FBResult result){
		if(result.Error == null){
			if(JSON.Parse(result.Text)["data"].Count > 0){
				ConnectionController.instance.RequestLikePage(GetUserManager().Player.Id, FB.AccessToken);
			}else if(HudControllerScene.instance != null){
				HudControllerScene.instance.AfficheButtonLikePage(true);
			}
		}
	}

	//Demande de vie aux amis pas encore sollicités
	public void SendLifeRequest(){
		List<string> listTo = new List<string>();
		foreach(string idFriend in listIdFriends){
			// Friends already asked are skipped. When none are left, no request is sent and no
			// callback follows.
			if(!GetUserManager().listUserRequested.Contains(idFriend)){
				listTo.Add(idFriend);
			}
		}
		if(listTo.Count > 0){
			FB.AppRequest("Aide-moi en m'envoyant une vie !", listTo.ToArray(), "Demande de vie", LifeRequestCallback);
		}
	}

	private void LifeRequestCallback(FBResult result){
		if(result.Error != null){
			AllGameController.instance.FireEventError(TypePopupError.LifeInvite);
		}else{
			JSONNode json = JSON.Parse(result.Text);
			List<requests> listRequests = new List<requests>();
			for(int i = 0; i < json["to"].Count; i++){
				requests request = new requests();
				request.friendID = json["to"][i].Value;
				// Every recipient shares the single request id of the response.
				request.requestID = json["request"].Value;
				listRequests.Add(request);
			}
			ConnectionController.instance.RequestLifeInvite(GetUserManager().Player.Id, FB.AccessToken, listRequests);
		}
	}

	private UserManager GetUserManager(){
		if(userMan == null){
			// Found by tag on first use and cached. FindGameObjectWithTag finds only active
			// objects.
			userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
		}
		return userMan;
	}
}
