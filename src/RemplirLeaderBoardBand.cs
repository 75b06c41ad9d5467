/*
 * Fills one leaderboard row with a rank, a name, a score and a picture, and colours the local
 * player's row yellow. For that row the score comes from UserManager rather than from the
 * argument. The picture comes from the friend list cached on FacebookController when the id is
 * found there. Otherwise, when logged in, the row asks the Graph API for the name and picture,
 * adds the answer to that list and downloads the image. idUserBand holds the id the row is showing
 * so that a late answer for another id is dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;
using Facebook;
using Facebook.MiniJSON;

public class RemplirLeaderBoardBand : MonoBehaviour {


    public Renderer texturePic;
    public UILabel LabelNameUser;
    public UILabel LabelNumber;
    public UILabel LabelScore;
    public Texture2D defaultPic;

    private UserManager userMan;
    /// <summary>
    /// Id the row was last asked to show; CallbackGetFriendPicture compares each answer's id with
    /// it.
    /// </summary>
    private string idUserBand;

    public void RemplirBand(string nameUser, string idUser, int score, bool isUser, int rank) {

        LabelNumber.text = rank.ToString();
        LabelNameUser.text = nameUser;

        if (isUser) {
            LabelNameUser.color = Color.yellow;
            LabelNumber.color = Color.yellow;
            LabelScore.color = Color.yellow;

			// UserManager is found by tag on the first call for the player's row and is kept for
			// later calls.
			if(userMan == null){
            	userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
			}
			// On the player's row the score argument is ignored and the stored player score is
			// shown.
			LabelScore.text = userMan.Player.Score.ToString();
        }else{
            LabelNameUser.color = Color.white;
            LabelNumber.color = Color.white;
            LabelScore.color = Color.white;

            LabelScore.text = score.ToString();
        }

        PictureSet(idUser);
    }

    void PictureSet(string IDUser) {
        idUserBand = IDUser;
        
		// Friends already in the cached list are matched by id, and their cached name replaces the
		// nameUser written above.
		if(FacebookController.instance.friendsInfoList.Exists(delegate (FacebookFriendsInfo o) { return o.id == IDUser; })){
			
			
			FacebookFriendsInfo friendInfo = new FacebookFriendsInfo(FacebookController.instance.friendsInfoList.Find(delegate (FacebookFriendsInfo o) { return o.id == IDUser; }));
			
			LabelNameUser.text = friendInfo.nameFriend;
			
			if(friendInfo.texturePic == null){
				StartCoroutine(FillPic(friendInfo.pictureURL));
			}else{
				texturePic.material.mainTexture = friendInfo.texturePic;
			}
		}else if(FB.IsLoggedIn){
			// Asks for the name and a 100x100 picture; the answer lands in
			// CallbackGetFriendPicture. With no cached entry and no login, the row keeps whatever
			// picture it already had, e.g. defaultPic after Reset.
			FB.API("/" + IDUser + "?fields=name,picture.height(100).width(100)", HttpMethod.GET, CallbackGetFriendPicture);
		} 
    }

    /// <summary>
    /// Returns the row to the default picture and empty labels.
    /// </summary>
    public void Reset() {
        texturePic.material.mainTexture = defaultPic;
        LabelNameUser.text = String.Empty;
        LabelNumber.text = String.Empty;
        LabelScore.text = String.Empty;
    }

    void CallbackGetFriendPicture(FBResult response) {

        char[] charsToTrim = new char[]{'"'};

        if (response.Error == null) {

            if (response.Text != null) {

                JSONNode descr = JSON.Parse(response.Text);
                // A late answer for the row's previous user leaves the row as it is.
                if (descr["id"].Value != idUserBand) {
                    return;
                }

                string pictureURL = String.Empty;
                pictureURL = descr["picture"]["data"]["url"].Value.Trim(charsToTrim);
                LabelNameUser.text = descr["name"].Value.Trim(charsToTrim);

                // Caching the answer lets later rows for the same id take the cached path in
                // PictureSet.
                FacebookFriendsInfo friendInfo = new FacebookFriendsInfo(descr);
                FacebookController.instance.friendsInfoList.Add(friendInfo);
                StartCoroutine(FillPic(pictureURL));

            } else {
                Debug.Log("fail" + response.Error);
            }
        }

    }

    /// <summary>
    /// Waits for the download; on success sets the texture on this row and on the cached friend
    /// whose pictureURL equals url.
    /// </summary>
    IEnumerator FillPic(String url) {

        WWW www = new WWW(url);
        yield return www;

        if (www.error == null) {

            FacebookController.instance.friendsInfoList.Find(delegate (FacebookFriendsInfo o) { return o.pictureURL == url; }).texturePic = www.texture;
            texturePic.material.mainTexture = www.texture;

        }

    }
}
