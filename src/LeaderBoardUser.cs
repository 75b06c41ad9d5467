using SimpleJSON;

//one line of a leaderboard
public class LeaderBoardUser {
	public string Id;		//facebook id
	public string Name;		//user's name
	public int Score;		//score
	public int Rank;		//1-based place, set by the caller

	//constructor with json result of the server
	public LeaderBoardUser(JSONNode jsonResponse) {
		this.Id = jsonResponse["id"].Value;
		this.Name = jsonResponse["name"].Value;
		this.Score = jsonResponse["score"].AsInt;
		this.Rank = 0;
	}

	public LeaderBoardUser(LeaderBoardUser temp) {
		this.Id = temp.Id;
		this.Name = temp.Name;
		this.Score = temp.Score;
		this.Rank = temp.Rank;
	}
}
