//one goal of a level
public class LevelConfig {
	public int nbr;					//matches still to make
	public bool specialComb;		//goal is a combo rather than a color
	public combo comboToReach;		//combo to make
	public typeMatch type;			//color to match
	public orientation direction;	//direction of the matches
	public bool isDone;				//goal reached

	/// <summary>
	/// A goal that needs no match: zero count, default color, no combo, either direction.
	/// </summary>
	public LevelConfig() {
		nbr = 0;
		specialComb = false;
		comboToReach = combo.noComb;
		type = typeMatch.defaultColor;
		direction = orientation.both;
		isDone = false;
	}

	/// <summary>
	/// A field-by-field copy, so the copy's count and isDone change apart from the source.
	/// </summary>
	public LevelConfig(LevelConfig temp) {
		this.nbr = temp.nbr;
		this.specialComb = temp.specialComb;
		this.comboToReach = temp.comboToReach;
		this.type = temp.type;
		this.direction = temp.direction;
		this.isDone = temp.isDone;
	}
}
