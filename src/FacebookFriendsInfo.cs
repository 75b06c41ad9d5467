using System;
using UnityEngine;
using SimpleJSON;

public class FacebookFriendsInfo
{
	public string id; //user's id
	public string pictureURL; //url photo user
	public string nameFriend; //user's name
	public Texture2D texturePic; //photo user

	//constructor if no variables
	public FacebookFriendsInfo()
	{
		id = String.Empty;
		pictureURL = String.Empty;
		nameFriend = String.Empty; 
		texturePic = null;
	}

	//constructor with json result of Facebook
	public FacebookFriendsInfo(JSONNode jsonResponse)
	{
		char[] charsToTrim = {'"'};
		// Surrounding double quotes are trimmed from each field; a missing key gives an empty
		// string rather than an exception.
		this.id=jsonResponse["id"].Value.Trim(charsToTrim);
		this.nameFriend=jsonResponse["name"].Value.Trim(charsToTrim);
		this.pictureURL=jsonResponse["picture"]["data"]["url"].Value.Trim(charsToTrim);
		this.texturePic=null;
	}

	//constructor with custom parameters
	public FacebookFriendsInfo(string _name, string URLpic, Texture2D _texturePic, string _id)
	{
		id = _id;
		nameFriend = _name;
		pictureURL = URLpic;
		texturePic = _texturePic;
	}

	/// <summary>
	/// Copies fields one by one; the texture reference is shared with the source, not duplicated.
	/// </summary>
	public FacebookFriendsInfo(FacebookFriendsInfo temp)
	{
		this.id = temp.id;
		this.pictureURL = temp.pictureURL;
		this.nameFriend = temp.nameFriend;
		this.texturePic = temp.texturePic;
	}

}
