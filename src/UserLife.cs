using SimpleJSON;

public class UserLife {
	public int nbrLife;			//lives left
	public float timeLifeUP;	//seconds until the next life

	public UserLife() {
		nbrLife = 0;
		timeLifeUP = 0;
	}

	//constructor with json result of the server
	public UserLife(JSONNode jsonResponse) {
		this.nbrLife = jsonResponse["nbr_life"].AsInt;
		this.timeLifeUP = jsonResponse["time_life_up"].AsFloat;
	}
}
