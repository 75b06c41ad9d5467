/*
 * Fills one help-request row. Both the accept and reject buttons receive the same request, and the
 * message names the friend. The picture comes from the cached Facebook friend list when available;
 * an unknown friend is fetched through the Graph API and added to that cache. FillPic downloads a
 * picture and also stores the texture on the cached entry that has the same URL.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class RemplirBandHelpFriend : MonoBehaviour {

	public UITexture texturePic;
	public GameObject ButtonRejeter;
	public GameObject ButtonAccepter;
	public UILabel LabelMessage;
	
	public void RemplirBand(requests request) {

		ButtonRejeter.GetComponent<ButtonAcceptRejectHelp> ().SetButton (request);
		ButtonAccepter.GetComponent<ButtonAcceptRejectHelp> ().SetButton (request);
		LabelMessage.text = request.nameFriend + " vous demande de l'aider en lui envoyant une vie .";
		PictureSet (request.friendID);
	}
	/// <summary>
	/// Runs as a coroutine; on a download error the picture object is left as it was.
	/// </summary>
	IEnumerator FillPic(string url) {

		WWW www = new WWW(url);
		yield return www;
		if (www.error == null) {
			texturePic.gameObject.SetActive (true);
			texturePic.mainTexture = www.texture;
			// The cache entry is matched by picture URL here, not by friend id.
			FacebookController.instance.friendsInfoList.Find(o=>o.pictureURL == url).texturePic = www.texture;
			texturePic.gameObject.transform.localScale = new Vector3( 1f,1f,0);
			texturePic.gameObject.transform.localPosition = new Vector3( 0,0,0);
		}

		yield break;
	}
	void PictureSet(string IDUser){
		if(FacebookController.instance.friendsInfoList.Exists(o=>o.id == IDUser)){
			FacebookFriendsInfo fi = new FacebookFriendsInfo( FacebookController.instance.friendsInfoList.Find(o=>o.id == IDUser));
			// The name stored in the friend cache replaces the one carried by the request.
			LabelMessage.text = fi.nameFriend + " vous demande de l'aider en lui envoyant une vie .";
			if(fi.texturePic== null){
				StartCoroutine (FillPic (fi.pictureURL));
			}else {
				texturePic.gameObject.SetActive (true);
				texturePic.mainTexture = fi.texturePic;
				texturePic.gameObject.transform.localScale = new Vector3( 1f,1f,0);
				texturePic.gameObject.transform.localPosition = new Vector3( 0,0,0);
			}
		}else{
			if(FB.IsLoggedIn) {
				// Requests the name and a 100x100 picture; the reply is handled in
				// CallbackGetFriendPicture.
				FB.API ("/"+IDUser+"?fields=name,picture.height(100).width(100)", Facebook.HttpMethod.GET, this.CallbackGetFriendPicture);
			}
		}

	}

	void CallbackGetFriendPicture (FBResult response) {
		char[] trimChar = {'"'};
		if (response.Error != null) {

		} else {
			if(response.Text != null) {
				SimpleJSON.JSONNode dataUser = SimpleJSON.JSON.Parse(response.Text);
				string pictureURL = string.Empty;
				// Values read from the parsed JSON are trimmed of double quotes before use.
				pictureURL = dataUser["picture"]["data"]["url"].Value.Trim(trimChar);
				LabelMessage.text = dataUser["name"].Value.Trim(trimChar) +" vous demande de l'aider en lui envoyant une vie .";
				FacebookFriendsInfo fi = new FacebookFriendsInfo(dataUser);
				FacebookController.instance.friendsInfoList.Add(fi);
				StartCoroutine (FillPic (pictureURL));
			}else{
				Debug.Log ("fail"+response.Error);
			}
		}
	}
}
