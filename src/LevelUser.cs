using System.Collections.Generic;
using SimpleJSON;

//a level to play: its id, limits and goals
public class LevelUser {
	public int id;						//level number
	public int timer;					//time given, in seconds
	public bool hasMoveMax;				//is the number of moves limited
	public int moveMax;					//max moves
	public bool isLimeJalmeno;			//Lime theme, else Cidre
	public List<LevelConfig> Missions;	//goals

	public LevelUser() {
		Missions = new List<LevelConfig>();
	}

	//deep copy: each goal is copied, so playing the copy leaves the source goals untouched
	public LevelUser(LevelUser temp) {
		this.id = temp.id;
		this.timer = temp.timer;
		this.hasMoveMax = temp.hasMoveMax;
		this.moveMax = temp.moveMax;
		this.isLimeJalmeno = temp.isLimeJalmeno;
		this.Missions = new List<LevelConfig>();
		for (int i = 0; i < temp.Missions.Count; i++) {
			this.Missions.Add(new LevelConfig(temp.Missions[i]));
		}
	}

	//constructor with the server's next level: {"level": n}
	public LevelUser(JSONNode jsonResponse) {
		this.id = jsonResponse["level"].AsInt;
		this.Missions = new List<LevelConfig>();
	}
}
