//result of a finished level, sent to the server
public class Level {
	public int nbr;				//level id
	public bool win;			//level won
	public bool cheat;			//cheat detected by the client
	public long score;			//score
	public long scoreCheat;		//score when a cheat was detected
}
