/*
 * Sends player actions to a remote HTTP service and passes the replies to the user, HUD and game
 * controllers. Each public Request method builds a small JSON object with LitJson, encrypts it
 * with the Rijndael helpers at the end of the class, and posts the Base64 text with a
 * "Unity-Client" header and a "Token" header. A paired coroutine then waits for the WWW, decrypts
 * and parses the reply with SimpleJSON, and calls UserManager, a HUD or AllGameController. One
 * persistent instance is reached through the static instance field, and its handlers share the
 * userMan, isCheater and canRequestLeaderboard fields.
 */
using Facebook;
using LitJson;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Scene-persistent MonoBehaviour that other code reaches through instance. Every request goes
/// through the same encrypt, post, wait and decrypt cycle, so a change to the cipher must be made
/// in both Encrypt and Decrypt.
/// </summary>
public class ConnectionController : MonoBehaviour
{
    /// <summary>
    /// Encrypt and Decrypt read the key and IV as UTF-8 bytes. At one byte per character, 32
    /// characters give the 32 bytes that a 256-bit key and a 256-bit block need.
    /// </summary>
    private const string rjKey = "REPLACE_WITH_32_CHAR_KEY_0000000";
    private const string rjIV = "REPLACE_WITH_32_CHAR_IV_00000000";


    /// <summary>
    /// Assigned only by the first instance to run Awake. Later duplicates never overwrite it.
    /// </summary>
    public static ConnectionController instance;
    private string BaseURI;

    /// <summary>
    /// Endpoint paths appended to BaseURI. They are assigned in Awake, so a request sent before
    /// Awake would post to a null path.
    /// </summary>
    private string CUUser;
    private string CUUserProfile;
    private string CULevelInfo;
    private string CUBonusCode;
    private string CUConsumeLife;
    private string CULeaderBoard;
    private string CUInvite;
    private string CUInviteAccept;
    private string CUInviteReject;
    private string CUAddBonus;
    private string CULikePage;

    
    /// <summary>
    /// Holds only the double quote. It strips quotes around a reply's status before the text is
    /// compared with "SUCCESS" or "FAIL".
    /// </summary>
    private char[] trimChar;
    private UserManager userMan;
    /// <summary>
    /// Cheat flag of the most recently sent level. The level reply handler reads it when the answer
    /// arrives, so a newer request replaces it.
    /// </summary>
    private bool isCheater;
    /// <summary>
    /// Leaderboard throttle flag. RequestLeaderboard clears it, and ControlRequestleaderBoard sets
    /// it back after its wait.
    /// </summary>
    private bool canRequestLeaderboard;

    
    /// <summary>
    /// Sent as "version" and "platform" in the user, level and life requests.
    /// </summary>
    private string versionNumber= "1.6_7";
    private string plateform = "android";

    /// <summary>
    /// createdCC is static, so it outlives scene loads. The first ConnectionController keeps its
    /// GameObject alive with DontDestroyOnLoad, and any later copy destroys its own object.
    /// </summary>
    void Awake()
    {
        if (!createdCC)
		{
			DontDestroyOnLoad(gameObject);
            createdCC = true;
            instance = this;
            canRequestLeaderboard = true;
		} else {
			Destroy(this.gameObject);
		}
        
        // The assignments below run on every instance, including a duplicate already passed to
        // Destroy in the branch above.
        BaseURI = "http://games.example";
        CUUser = "/facebook/connect";
        CUUserProfile = "/user/profile";
        CULevelInfo = "/user/level/save";
        CUBonusCode = "/user/code";
        CUConsumeLife = "/user/life";
        CULeaderBoard = "/game/leaderboard";
        CUInvite = "/user/invite/send";
        CUInviteAccept = "/user/invite/respond/accept";
        CUInviteReject = "/user/invite/respond/reject";
        CUAddBonus = "/user/bonus/add";
        CULikePage = "/user/likepage";
        
        trimChar = new char[] { '\"'};
    }


    void Start()
    {
        // Initial lookup of the UserManager by tag. Every response handler repeats this lookup
        // when userMan is null.
        userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
    }

    private static bool createdCC = false;

    /// <summary>
    /// Posts {"user_id":idUser,"platform":"android","version":"1.6_7"} to the connect endpoint.
    /// WaitForRequestGetUser uses the reply to load the player and choose the first screen.
    /// </summary>
    public void RequestGetUser(string idUser, string accessToken)
    {
        Hashtable headers = new Hashtable();
        headers.Add("Unity-Client", 1);
        headers.Add("Token", accessToken);
        string jsonData = string.Empty;

        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("user_id");
        writer.Write(idUser);

        writer.WritePropertyName("platform");
        writer.Write(plateform);

        writer.WritePropertyName("version");
        writer.Write(versionNumber);
        writer.WriteObjectEnd();
        jsonData = sb.ToString();
        var dataCrypted = Encrypt(jsonData);
        // The log decrypts the fresh ciphertext again, so the log shows the round trip alongside
        // the plaintext.
        DebugController.instance.Log("dataToCrypt  :::: "+ jsonData +" \n data "+ dataCrypted+" decrypted data "+ Decrypt(dataCrypted));

        // Passing a body makes WWW send a POST. The body is the Base64 ciphertext encoded as UTF-8
        // text, not the raw encrypted bytes.
        WWW www = new WWW(BaseURI + CUUser, System.Text.Encoding.UTF8.GetBytes(dataCrypted), headers);
        StartCoroutine(WaitForRequestGetUser(www));
    }


    /// <summary>
    /// Runs as a coroutine, so the work after the yield happens on a later frame once the download
    /// has ended.
    /// </summary>
    private IEnumerator WaitForRequestGetUser(WWW www)
    {
        yield return www;

        if (www.error == null)
        {
            string decryptResponse = string.Empty;
            DebugController.instance.Log("WaitForRequestGetUser crypted :: " + www.text);
            // Decrypt calls Convert.FromBase64String, which throws FormatException on text that is
            // not Base64. That exception ends this coroutine before any UI call.
            decryptResponse = Decrypt(www.text);
            DebugController.instance.Log("WaitForRequestGetUser decrypted :: " + decryptResponse);
            SimpleJSON.JSONNode responseJson = SimpleJSON.JSON.Parse(decryptResponse);
            if (userMan == null) {
                userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
            }
            // The player data is handed to UserManager before the update flag is checked, so it is
            // loaded even when only the update popup follows.
            userMan.UserReceived(responseJson);
			// When "update" is true, the next screen depends on the profile. When it is false,
			// PopupUpdate is shown instead of any screen.
			bool update = responseJson["update"].AsBool;
			if (update)
			{
				if (userMan.Player.ProfileCompleted)
				{
                    if (userMan == null)
                    {
                        userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
                    }
                    // The argument is true when at least one pending request is stored in
                    // userMan.listRequests.
                    HudControllerScene.instance.AffichePlayScreen(userMan.listRequests.Count > 0);
				}
				else
				{
					HudControllerScene.instance.AfficheLoginScreen (userMan.Player);
				}
			} else {
				HudControllerScene.instance.PopupUpdate ();
			}
			
        } else {
            // Transport failures raise a GetUser error event. No reply body is read in this case.
            AllGameController.instance.FireEventError(TypePopupError.GetUser,null);
            DebugController.instance.Log(www.error);
        }
    }


    /// <summary>
    /// The body comes from User.toJSON rather than a JsonWriter. The reply's status decides between
    /// updating the user and an error event.
    /// </summary>
    public void RequestSendUserProfile(User userProfil,string accessToken)
    {
        Hashtable headers = new Hashtable();
        headers.Add("Unity-Client", 1);
        headers.Add("Token", accessToken);
        string jsonData = string.Empty;

        jsonData = userProfil.toJSON();

        DebugController.instance.Log("RequestSendUserProfile info : " + jsonData);

        var crypted = Encrypt(jsonData);

        DebugController.instance.Log("RequestSendUserProfile info crypted: " + crypted);
        WWW www = new WWW(BaseURI + CUUserProfile, System.Text.Encoding.UTF8.GetBytes(crypted), headers);
        StartCoroutine(WaitForRequestSendUserProfile(www));
    }

    private IEnumerator WaitForRequestSendUserProfile(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            string decryptResponse = string.Empty;
            DebugController.instance.Log("WaitForRequestSendUserProfile crypted :: " + www.text);
            decryptResponse = Decrypt(www.text);
            DebugController.instance.Log("WaitForRequestGetUser decrypted :: " + decryptResponse);
            SimpleJSON.JSONNode responseJson = SimpleJSON.JSON.Parse(decryptResponse);
            // Trimming makes both "SUCCESS" and a quoted "\"SUCCESS\"" match. Any other status,
            // including a missing one, counts as failure.
            if (responseJson["status"].Value.Trim(trimChar) == "SUCCESS")
            {
                if (userMan == null)
                {
                    userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
                }
                userMan.SetupInfoUserFromServer(responseJson);
            }
            else
            {
                DebugController.instance.Log("Fail WaitForRequestSendUserProfile " + responseJson["message"].Value);
                // A failed status and a transport error (below) raise the same SendUserProfile
                // error.
                AllGameController.instance.FireEventError(TypePopupError.SendUserProfile,null);
            }
        }
        else
        {
            AllGameController.instance.FireEventError(TypePopupError.SendUserProfile,null);
            DebugController.instance.Log("WaitForRequestSendUserProfile  : " + www.error);
        }
    }

    /// <summary>
    /// Body shape:
    /// {"user_id":..,"level":{"level","win","cheat","score","score_cheat","platform","version"},"bonuses":[{"key_value","qty"}..]}.
    /// In this request, platform and version sit inside the nested level object.
    /// </summary>
    public void RequestSendCompletedLevelInfo(string idUser,Level levelCompleted,List<Bonus>BonusesUsed, string accessToken)
    {
        Hashtable headers = new Hashtable();
        headers.Add("Unity-Client", 1);
        headers.Add("Token", accessToken);
        string jsonData = string.Empty;

        // Stored in a field because the response coroutine needs the cheat flag, and the flag is
        // not passed to it.
        isCheater = levelCompleted.cheat;

        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("user_id");
        writer.Write(idUser);

        writer.WritePropertyName("level");
        writer.WriteObjectStart();

        writer.WritePropertyName("level");
        writer.Write(levelCompleted.nbr);

        writer.WritePropertyName("win");
        writer.Write(levelCompleted.win);

        writer.WritePropertyName("cheat");
        writer.Write(levelCompleted.cheat );

        writer.WritePropertyName("score");
        writer.Write(levelCompleted.score);

        writer.WritePropertyName("score_cheat");
        writer.Write(levelCompleted.scoreCheat);

        writer.WritePropertyName("platform");
        writer.Write(plateform);

        writer.WritePropertyName("version");
        writer.Write(versionNumber);

        // Closes the nested level object before the bonuses array, so the array belongs to the
        // outer object.
        writer.WriteObjectEnd();
        writer.WritePropertyName("bonuses");
        writer.WriteArrayStart();
        // An empty BonusesUsed list writes "bonuses":[]. Each element becomes one object carrying
        // the bonus name and its quantity.
        for (int i = 0; i < BonusesUsed.Count; i++)
        {
            writer.WriteObjectStart();
            writer.WritePropertyName("key_value");
            writer.Write(BonusesUsed[i].nameBonus);
            writer.WritePropertyName("qty");
            writer.Write(BonusesUsed[i].qte);
            writer.WriteObjectEnd();
        }
        writer.WriteArrayEnd();
        writer.WriteObjectEnd();

        jsonData = sb.ToString();
        DebugController.instance.Log("RequestSendCompletedLevelInfo :: data to crypt "+ jsonData);
        var dataCrypted = Encrypt(jsonData);
        DebugController.instance.Log("RequestSendCompletedLevelInfo :: data crypted" + dataCrypted+ "decrypted :: " + Decrypt(dataCrypted));

        WWW www = new WWW(BaseURI + CULevelInfo, System.Text.Encoding.UTF8.GetBytes(dataCrypted), headers);
        StartCoroutine(WaitForRequestSendCompletedLevelInfo(www));
    }
    
    private IEnumerator WaitForRequestSendCompletedLevelInfo(WWW www)
    {
        yield return www;

        if (www.error == null)
        {
            string decryptResponse = string.Empty;
            DebugController.instance.Log("WaitForRequestSendCompletedLevelInfo crypted :: " + www.text);
            decryptResponse = Decrypt(www.text);
            DebugController.instance.Log("WaitForRequestSendCompletedLevelInfo decrypted :: " + decryptResponse);
            SimpleJSON.JSONNode responseJson = SimpleJSON.JSON.Parse(decryptResponse);
            if (responseJson["status"].Value.Trim(trimChar) == "SUCCESS")
            {
                if (userMan == null)
                {
                    userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
                }
                // Passes isCheater as it stands now, which is the flag of the last
                // RequestSendCompletedLevelInfo call.
                userMan.ResponceLevelComplete(responseJson,isCheater);
            }
            else
            {
                DebugController.instance.Log("WaitForRequestSendCompletedLevelInfo " + responseJson["status"].Value.Trim(trimChar));
                AllGameController.instance.FireEventError(TypePopupError.SendUserLevelInfo,null);
            }
        }
        else
        {
            DebugController.instance.Log(www.error);
            AllGameController.instance.FireEventError(TypePopupError.SendUserLevelInfo,null);
        }
    }

    /// <summary>
    /// Posts {"user_id","code"} to the code endpoint. The reply goes to
    /// UserManager.ResponceBonusCode.
    /// </summary>
    public void RequestSendBonusCode(string idUser,string code, string accessToken)
    {
        Hashtable headers = new Hashtable();
        headers.Add("Unity-Client", 1);
        headers.Add("Token", accessToken);
        string jsonData = string.Empty;

        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("user_id");
        writer.Write(idUser);
        writer.WritePropertyName("code");
        writer.Write(code);

        writer.WriteObjectEnd();
        jsonData = sb.ToString();

        DebugController.instance.Log("RequestSendBonusCode info : " + jsonData);

        var dataCrypted = Encrypt(jsonData);

        DebugController.instance.Log("RequestSendBonusCode info Crypted : " + dataCrypted);

        WWW www = new WWW(BaseURI + CUBonusCode, System.Text.Encoding.UTF8.GetBytes(dataCrypted), headers);
        StartCoroutine(WaitForRequestSendBonusCode(www));
    }

    /// <summary>
    /// The decrypted reply is forwarded whatever its status. A transport error is only logged, with
    /// no popup or event.
    /// </summary>
    private IEnumerator WaitForRequestSendBonusCode(WWW www)
    {
        yield return www;

        if (www.error == null)
        {
            string decryptResponse = string.Empty;
            DebugController.instance.Log("WaitForRequestSendCompletedLevelInfo crypted :: " + www.text);
            decryptResponse = Decrypt(www.text);
            DebugController.instance.Log("WaitForRequestSendCompletedLevelInfo decrypted :: " + decryptResponse);
            SimpleJSON.JSONNode responseJson = SimpleJSON.JSON.Parse(decryptResponse);
            if (userMan == null)
            {
                userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
            }
            userMan.ResponceBonusCode(responseJson);
        }
        else
        {
            DebugController.instance.Log(www.error);
        }
    }

    /// <summary>
    /// Posts {"user_id","platform","version"} to the life endpoint. The handler reports failure,
    /// applies the result or asks for an update.
    /// </summary>
    public void RequestConsumeLife(string idUser, string accessToken)
    {
        Hashtable headers = new Hashtable();
        headers.Add("Unity-Client", 1);
        headers.Add("Token", accessToken);
        string jsonData = string.Empty;

        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("user_id");
        writer.Write(idUser);

        
        writer.WritePropertyName("platform");
        writer.Write(plateform);

        writer.WritePropertyName("version");
        writer.Write(versionNumber);

        writer.WriteObjectEnd();
        jsonData = sb.ToString();

        DebugController.instance.Log("RequestConsumeLife data :: " + jsonData);

        var dataCrypted = Encrypt(jsonData);

        DebugController.instance.Log("RequestConsumeLife data crypted:: " + dataCrypted);

        WWW www = new WWW(BaseURI + CUConsumeLife, System.Text.Encoding.UTF8.GetBytes(dataCrypted), headers);
        StartCoroutine(WaitForRequestConsumeLife(www));
    }

    private IEnumerator WaitForRequestConsumeLife(WWW www)
    {
        yield return www;

        if (www.error == null)
        {
            string decryptResponse = string.Empty;
            DebugController.instance.Log("WaitForRequestConsumeLife crypted :: " + www.text);
            decryptResponse = Decrypt(www.text);
            DebugController.instance.Log("WaitForRequestConsumeLife decrypted :: " + decryptResponse);
            SimpleJSON.JSONNode responseJson = SimpleJSON.JSON.Parse(decryptResponse);
            // Only an exact "FAIL" after trimming counts as an error. Any other status, including
            // an empty one, goes on to the update check.
            if (responseJson["status"].Value.Trim(trimChar) == "FAIL")
            {
                 AllGameController.instance.FireEventError(TypePopupError.ConsumeLifeError,null);
                DebugController.instance.Log("WaitForRequestConsumeLife fail status : " + responseJson["status"].Value.Trim(trimChar));
            }
            else
            {
				// A true "update" lets UserManager apply the life change. A false one shows the
				// update popup through AllGameController, and the life result is not applied.
				bool update = responseJson["update"].AsBool;
				if (update == true)
				{
					if (userMan == null) {
						userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
					}
					DebugController.instance.Log (responseJson);
					userMan.responceConsumeLife(responseJson);
				} else {
					AllGameController.instance.AffichePopupUpdate ();
				}
                
            }
        }
        else
        {
            DebugController.instance.Log(www.error);
            AllGameController.instance.FireEventError(TypePopupError.ConsumeLifeError,null);
        }
    }


    /// <summary>
    /// Waits 20*60 = 1200 seconds, which is 20 minutes. WaitForSeconds counts scaled time, so with
    /// Time.timeScale at 0 the flag would not reset.
    /// </summary>
    private IEnumerator ControlRequestleaderBoard()
    {
        yield return new WaitForSeconds(20*60);
        canRequestLeaderboard = true;
    }

    /// <summary>
    /// Allows one leaderboard request per 1200-second window. The flag is cleared and the timer
    /// started before the request is built, so a failed request still blocks further ones until the
    /// timer ends.
    /// </summary>
    public void RequestLeaderboard(string idUser, string accessToken, List<string> ListFriends)
    {
        if (canRequestLeaderboard)
        {
            canRequestLeaderboard = false;
            StartCoroutine(ControlRequestleaderBoard());
            Hashtable headers = new Hashtable();
            headers.Add("Unity-Client", 1);
            headers.Add("Token", accessToken);
            string jsonData = string.Empty;

            StringBuilder sb = new StringBuilder();
            JsonWriter writer = new JsonWriter(sb);
            writer.WriteObjectStart();
            writer.WritePropertyName("user_id");
            writer.Write(idUser);

            // Friend ids are written as a plain string array. An empty list gives "friends":[].
            writer.WritePropertyName("friends");
            writer.WriteArrayStart();
            for (int i = 0; i < ListFriends.Count; i++)
            {
                writer.Write(ListFriends[i]);
            }
            writer.WriteArrayEnd();

            writer.WriteObjectEnd();
            jsonData = sb.ToString();
            DebugController.instance.Log("RequestLeaderboard data :: " + jsonData);
            var dataCrypted = Encrypt(jsonData);

            DebugController.instance.Log("RequestLeaderboard data crypted :: " + dataCrypted);

            WWW www = new WWW(BaseURI + CULeaderBoard, System.Text.Encoding.UTF8.GetBytes(dataCrypted), headers);
            StartCoroutine(WaitForRequestLeaderboard(www));
        }
        else
        {
            // While throttled, no request is sent and the HUD is told to deactivate the
            // leaderboard.
            HudControllerScene.instance.ActivateLeaderBoard(false);
        }
    }

    /// <summary>
    /// The reply goes to ResponceLeaderboard without a status check. Transport errors are only
    /// logged.
    /// </summary>
    private IEnumerator WaitForRequestLeaderboard(WWW www)
    {
        yield return www;

        if (www.error == null)
        {
            string decryptResponse = string.Empty;
            DebugController.instance.Log("WaitForRequestLeaderboard crypted :: " + www.text);
            decryptResponse = Decrypt(www.text);
            DebugController.instance.Log("WaitForRequestLeaderboard decrypted :: " + decryptResponse);
            SimpleJSON.JSONNode responseJson = SimpleJSON.JSON.Parse(decryptResponse);
            if (userMan == null)
            {
                userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
            }
            userMan.ResponceLeaderboard(responseJson);
        }
        else
        {
            DebugController.instance.Log(www.error);
        }
    }

    /// <summary>
    /// Body is {"requests":[{"to_id","request_id"}..]} with one object per entry in requestList. An
    /// empty list posts an empty array.
    /// </summary>
    public void RequestLifeInvite(string idUser, string accessToken, List<requests> requestList)
    {
        Hashtable headers = new Hashtable();

        headers.Add("Unity-Client", 1);
        headers.Add("Token", accessToken);
        
        string jsonData = string.Empty;

        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("requests");
        writer.WriteArrayStart();
        for (int i = 0; i < requestList.Count; i++)
        {
            writer.WriteObjectStart();
            writer.WritePropertyName("to_id");
            writer.Write(requestList[i].friendID);
            writer.WritePropertyName("request_id");
            writer.Write(requestList[i].requestID);
            writer.WriteObjectEnd();
        }
        writer.WriteArrayEnd();
        writer.WriteObjectEnd();
        jsonData = sb.ToString();
        DebugController.instance.Log("RequestLifeInvite data :: " + jsonData);
        var dataCrypted = Encrypt(jsonData);
        WWW www = new WWW(BaseURI + CUInvite, System.Text.Encoding.UTF8.GetBytes(dataCrypted), headers);
        StartCoroutine(WaitForRequestLifeInvite(www));
    }

    /// <summary>
    /// The decrypted reply goes to SetupInfoUserFromServer without a status check. Errors are only
    /// logged.
    /// </summary>
    private IEnumerator WaitForRequestLifeInvite(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            string decryptResponse = string.Empty;
            DebugController.instance.Log("WaitForRequestLifeInvite crypted :: " + www.text);
            decryptResponse = Decrypt(www.text);
            DebugController.instance.Log("WaitForRequestLifeInvite decrypted :: " + decryptResponse);
            SimpleJSON.JSONNode responseJson = SimpleJSON.JSON.Parse(decryptResponse);
            if (userMan == null)
            {
                userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
            }
            userMan.SetupInfoUserFromServer(responseJson);
        }
        else
        {
            DebugController.instance.Log(www.error);
        }
    }


    /// <summary>
    /// The request is dropped from the local list before anything is sent, so it disappears even
    /// when the server call later fails. Accept and reject send the same {"user_id","request_id"}
    /// body to different endpoints.
    /// </summary>
    public void RequestLifeInviteReceived(string idUser, string accessToken,requests requestReceived, bool accept)
    {

        
        if (userMan == null)
        {
            userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
        }
        if (userMan.listRequests.Exists(o=>o.requestID ==requestReceived.requestID))
        {
            Debug.Log("REmove");
            // FindIndex returns the first match, so only one entry with a duplicated requestID is
            // removed per call.
            userMan.listRequests.RemoveAt(userMan.listRequests.FindIndex(o => o.requestID == requestReceived.requestID));
        }
        else
        {
            Debug.Log("nothing to remove");
        }

        Hashtable headers = new Hashtable();

        headers.Add("Unity-Client", 1);
        headers.Add("Token", accessToken);
        string jsonData = string.Empty;

        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("user_id");
        writer.Write(idUser);
        writer.WritePropertyName("request_id");
        writer.Write(requestReceived.requestID);
        writer.WriteObjectEnd();
        jsonData = sb.ToString();
        DebugController.instance.Log("RequestLifeInviteReceived data :: " + jsonData);
        var dataCrypted = Encrypt(jsonData);
        WWW www;

        // The accept flag only selects the endpoint. The body and the response handler are the
        // same for both choices.
        if (accept)
        {
            www= new WWW(BaseURI + CUInviteAccept, System.Text.Encoding.UTF8.GetBytes(dataCrypted), headers);
        }
        else
        {
            www = new WWW(BaseURI + CUInviteReject, System.Text.Encoding.UTF8.GetBytes(dataCrypted), headers);
        }
		
        StartCoroutine(WaitForRequestLifeInviteReceived(www));
    }

    /// <summary>
    /// The reply body is not read. Any transport success shows the help popup on the in-game HUD
    /// when it exists, or on the scene HUD otherwise.
    /// </summary>
    private IEnumerator WaitForRequestLifeInviteReceived(WWW www)
    {
        yield return www;

        if (www.error == null)
        {
            if (HUDControllerGame.instance != null)
            {
                HUDControllerGame.instance.ActivePopupHelp();
            }
            else
            {
                HudControllerScene.instance.ActivePopupHelp();	
            }
        }
        else
        {
            AllGameController.instance.FireEventError(TypePopupError.LifeInviteReceived,null);
            DebugController.instance.Log(www.error);

        }
    }

    public void GetRequestsFromFacebook()
    {
        FB.API("", Facebook.HttpMethod.GET, CallbackGetRequestFromFB);
    }

    public void CallbackGetRequestFromFB(FBResult result) 
    {
    }

    public void EraseResquestsFromFacebook()
    {
        
    }

    /// <summary>
    /// Posts {"user_id","bonus"} to the bonus endpoint. The bonus is granted locally only once the
    /// post succeeds.
    /// </summary>
    public void RequestAddBonus(string idUser, string accessToken,string bonusWin)
    {
        Hashtable headers = new Hashtable();

        headers.Add("Unity-Client", 1);
        headers.Add("Token", accessToken);
        string jsonData = string.Empty;

        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("user_id");
        writer.Write(idUser);
        writer.WritePropertyName("bonus");
        writer.Write(bonusWin);
        writer.WriteObjectEnd();
        jsonData = sb.ToString();
        DebugController.instance.Log("RequestLifeInviteReceived data :: " + jsonData);
        var dataCrypted = Encrypt(jsonData);
        WWW www = new WWW(BaseURI + CUAddBonus, System.Text.Encoding.UTF8.GetBytes(dataCrypted), headers);
        StartCoroutine(WaitForRequestAddBonus(www, bonusWin));
    }

    /// <summary>
    /// The reply is logged undecrypted and not inspected. On transport success the bonus is added
    /// to the player, and the in-game HUD is refreshed only when it exists.
    /// </summary>
    private IEnumerator WaitForRequestAddBonus(WWW www,string bonusWin)
    {
        yield return www;
        if (www.error == null)
        {
            if (userMan == null)
            {
                userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
            }
            userMan.Player.AddBonus(bonusWin);
            if (HUDControllerGame.instance != null) {
                HUDControllerGame.instance.SetBonus(userMan.Player.Bonuses);
            }
            DebugController.instance.Log("WaitForRequestAddBonus" + www.text);
        }
        else
        {
            DebugController.instance.Log("WaitForRequestAddBonus" + www.error);
        }
    }

	/// <summary>
	/// Posts {"user_id"} to the like-page endpoint. The result is reported as a boolean through
	/// AllGameController.FireEventLikePage.
	/// </summary>
	public void RequestLikePage(string idUser,string accessToken)
	{
		Hashtable headers = new Hashtable();
		
		headers.Add("Unity-Client", 1);
		headers.Add("Token", accessToken);
		string jsonData = string.Empty;
		
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		writer.WriteObjectStart();
		writer.WritePropertyName("user_id");
		writer.Write(idUser);
		writer.WriteObjectEnd();
		jsonData = sb.ToString();
		var dataCrypted = Encrypt(jsonData);
		DebugController.instance.Log("dataToCrypt  :::: "+ jsonData +" \n data "+ dataCrypted+" decrypted data "+ Decrypt(dataCrypted));
		
		 
		
		 
		WWW www = new WWW(BaseURI + CULikePage, System.Text.Encoding.UTF8.GetBytes(dataCrypted), headers);
		StartCoroutine(WaitForRequestLikePage(www));
	} 

	private IEnumerator WaitForRequestLikePage(WWW www)
	{
		yield return www;
		
		if (www.error == null)
		{
			string decryptResponse = string.Empty;
			DebugController.instance.Log("WaitForRequestLifeInvite crypted :: " + www.text);
			decryptResponse = Decrypt(www.text);
			DebugController.instance.Log("WaitForRequestLifeInvite decrypted :: " + decryptResponse);
			SimpleJSON.JSONNode responseJson = SimpleJSON.JSON.Parse(decryptResponse);
			// Unlike Value, ToString can return the string wrapped in quotes. trimChar strips
			// them, so a SUCCESS status still compares equal.
			AllGameController.instance.FireEventLikePage(responseJson["status"].ToString().Trim(trimChar) == "SUCCESS");
		}
		else
		{
			// A transport error is reported the same way as a non-success status.
			AllGameController.instance.FireEventLikePage(false);
		}
	}


    #region Crypt

    /// <summary>
    /// Rijndael with a 256-bit block and CBC, so AES classes, which fix the block at 128 bits,
    /// cannot read its output. PKCS7 pads to 32-byte blocks. A 20-byte plaintext becomes 32 bytes,
    /// or 44 Base64 chars, and a 32-byte plaintext becomes 64 bytes, or 88 chars.
    /// </summary>
    static public string Encrypt(string texteaChiffrer)
    {
        RijndaelManaged cipher = new RijndaelManaged
        {
            // adjust key and IV sizes to be 32 bytes / 256 bits
            Padding = PaddingMode.PKCS7,
            Mode = CipherMode.CBC, // <-- needed to use IV
            KeySize = 0x100,
            BlockSize = 0x100
        };

        // Key and IV are the UTF-8 bytes of the constants. Their lengths must match KeySize and
        // BlockSize, or CreateEncryptor rejects them.
        var k = System.Text.Encoding.UTF8.GetBytes(rjKey);
        var v = System.Text.Encoding.UTF8.GetBytes(rjIV);

        ICryptoTransform encryptor = cipher.CreateEncryptor(k, v);
        MemoryStream to = new MemoryStream();
        CryptoStream writer = new CryptoStream(to, encryptor, CryptoStreamMode.Write);

        //string Text rassembler par octet :
        byte[] plainBytes = System.Text.Encoding.UTF8.GetBytes(texteaChiffrer);
        writer.Write(plainBytes, 0, plainBytes.Length);
        // FlushFinalBlock writes the last padded block. Without it, the final block would be
        // missing from the stream.
        writer.FlushFinalBlock();
        byte[] encryptedBytes = to.ToArray();

        return System.Convert.ToBase64String(encryptedBytes);

    }

    //Fonciton qui décrypte un text sur la base de RIJNDAEL 256 :
    static public string Decrypt(string prm_text_to_decrypt)
    {
        // Padding, mode, key size, block size, key and IV must all equal Encrypt's settings to
        // read data that Encrypt or the server produced.
        RijndaelManaged cipher = new RijndaelManaged
        {
            Padding = PaddingMode.PKCS7,
            Mode = CipherMode.CBC, // <-- needed to use IV
            KeySize = 0x100,
            BlockSize = 0x100
        };

        var k = System.Text.Encoding.UTF8.GetBytes(rjKey);
        var v = System.Text.Encoding.UTF8.GetBytes(rjIV);

        ICryptoTransform decryptor = cipher.CreateDecryptor(k, v);

        // Decodage base64:
        byte[] bytes = System.Convert.FromBase64String(prm_text_to_decrypt);
        // The buffer is as long as the ciphertext, which is an upper bound because removing the
        // padding drops at least one byte.
        byte[] decryptedBytes = new byte[bytes.Length];
        MemoryStream from = new MemoryStream(bytes);
        CryptoStream reader = new CryptoStream(from, decryptor, CryptoStreamMode.Read);

        int length = reader.Read(decryptedBytes, 0, decryptedBytes.Length);

        // Only the byte count reported by Read is decoded, which leaves out the buffer's unused
        // tail.
        return System.Text.Encoding.UTF8.GetString(decryptedBytes, 0, length);
    }
    #endregion
}
