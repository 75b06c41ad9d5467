using System;
using SimpleJSON;

//a life request between friends
public class requests {
	public string friendID;		//facebook id of the friend
	public string requestID;	//facebook request id
	public string nameFriend;	//friend's name

	public requests() {
		friendID = String.Empty;
		requestID = String.Empty;
		nameFriend = String.Empty;
	}

	//constructor with json result of the server: {"from_id", "request_id", "name"}
	public requests(JSONNode jsonResponse) {
		this.friendID = jsonResponse["from_id"].Value;
		this.requestID = jsonResponse["request_id"].Value;
		this.nameFriend = jsonResponse["name"].Value;
	}
}
