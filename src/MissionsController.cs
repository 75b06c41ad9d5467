/*
 * Generates level goals (numbers of matches of a given colour and direction, or of special
 * combos), keeps them across scene loads, and counts matches against them during play.
 * StartMission copies a level and picks the scene from the parity of its id. It then fills goals,
 * timer and move limit through DifficultyMissions, which sizes them from a tier given by
 * GetHardness and picks colours through fromIntToTypeMatch and GetColor. It snapshots the result
 * into CurrentLevelSave and loads the scene. During play CheckMission credits one reported match
 * to one unfinished goal and updates the HUD, CheckMissionLeft reports when every goal is done,
 * and ReplayMission rebuilds the goals from the snapshot and reloads the same scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionsController : MonoBehaviour {
	/// <summary>
	/// Level being played. StartMission and ReplayMission replace it with a copy, and CreateMission
	/// and both difficulty generators read its lime flag and write into it, so it must be non-null
	/// before they run.
	/// </summary>
	public LevelUser CurrentLevel;
	public int CustomID = 1;
	/// <summary>
	/// Live goal list that CheckMission decrements. After generation CurrentLevel.Missions is a
	/// separate list over the same LevelConfig objects.
	/// </summary>
	public List<LevelConfig> missions = new List<LevelConfig>();
	private GameObject placeholderPanel;
	/// <summary>
	/// Set by StartMission from the level id and read by ReplayMission to reload the same scene.
	/// </summary>
	public bool isLimeJalmeno;
	/// <summary>
	/// Snapshot taken by StartMission after the goals are generated; ReplayMission restores from
	/// it.
	/// </summary>
	public LevelUser CurrentLevelSave = new LevelUser();
	public List<LevelConfig> missionsSave = new List<LevelConfig>();

	/// <summary>
	/// Cached on the first CheckMission call, so the lookup by tag runs only once.
	/// </summary>
	private GameController gc;
	
	/// <summary>
	/// Static, so it is shared by every instance and outlives the scene that created the first one.
	/// </summary>
	static bool createdMC = false;
	/// <summary>
	/// Keeps a single instance. The first one to wake sets the static flag and is kept across scene
	/// loads, and any later instance destroys its own GameObject. The flag is never cleared here,
	/// so once set it stays set for the rest of the run.
	/// </summary>
	void Awake() {
		if(!createdMC)
		{
			DontDestroyOnLoad (this.gameObject);
			createdMC = true;
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	void Start () {
	
	}

	/// <summary>
	/// Builds a level with one or two random goals (Random.Range(1, 3) gives 1 or 2), each asking
	/// for 1 to 7 matches, and hands it to StartMission. The colour index is drawn from 0 to 5, and
	/// 5 falls into the default branch of fromIntToTypeMatch, so the first colour of the palette is
	/// twice as likely. Direction comes from 0 or 1, so 'both' is never drawn.
	/// </summary>
	public void RandomiseMissions(){
		int rand = Random.Range (1, 3);
		List<LevelConfig> missionsTemp = new List<LevelConfig> ();
		LevelUser _curentLevel = new LevelUser();
		int timerTemp = 0;
		int moveTemp = 0;
		
		
		
		_curentLevel.hasMoveMax = Random.Range (1, 4) == 2;
		_curentLevel.hasMoveMax = true;
		
		// StartMission replaces this flag with one taken from the id parity; with the id of 1 set
		// below it comes out false.
		_curentLevel.isLimeJalmeno = Random.Range (0, 2) == 1;
		missionsTemp.Clear ();

		for (int i = 0; i < rand; i++) {
			LevelConfig _lc = new LevelConfig();
			
			_lc.nbr = Random.Range (1, 8);
			_lc.specialComb = false;
			_lc.comboToReach = combo.noComb;
			timerTemp = _lc.nbr*20;
			moveTemp = _lc.nbr*Random.Range (5, 10);
			
			_lc.type = fromIntToTypeMatch (Random.Range (0, 6), _curentLevel.isLimeJalmeno);
			_lc.direction = fromIntToOrientation(Random.Range (0, 2));
			
			missionsTemp.Add(_lc);
		}

		// With id 1, StartMission passes 1 to DifficultyMissions, which GetHardness places in tier
		// 1; that call clears missions and writes new goals, timer and move limit into
		// CurrentLevel.
		_curentLevel.id = 1;
		if (_curentLevel.hasMoveMax) {
			moveTemp = 10;
			_curentLevel.moveMax = moveTemp;
		}
			timerTemp=10;
		_curentLevel.timer = timerTemp;

		// A new list is handed over, so later changes to missionsTemp do not reach the level,
		// though the LevelConfig objects are the same.
		_curentLevel.Missions=new List<LevelConfig>(missionsTemp);
		StartMission (_curentLevel, _curentLevel.isLimeJalmeno);
	}

	/// <summary>
	/// Maps a colour index to one of two five-colour palettes chosen by the lime flag. Indices 0 to
	/// 4 give distinct colours, and any other value, negative included, gives the index-0 colour of
	/// that palette. CreateMission and both difficulty generators draw the index with
	/// Random.Range(0, 5) or GetColor, which keeps it inside 0 to 4.
	/// </summary>
	private typeMatch fromIntToTypeMatch(int numColor,bool isLimeGame){
		if (!isLimeGame) {
			switch(numColor){
			case 0:
				return typeMatch.DarkGrey;
			case 1:
				return typeMatch.Orange;
			case 2:
				return typeMatch.Pink;
			case 3:
				return typeMatch.Red;
			case 4:
				return typeMatch.Yellow;
			default:
				return typeMatch.DarkGrey;
			}
		} else {
			switch (numColor) {
			case 0:
				return typeMatch.Blue;
			case 1:
				return typeMatch.Green;
			case 2:
				return typeMatch.Grey;
			case 3:
				return typeMatch.LightGreen;
			case 4:
				return typeMatch.Turquoise;
			default:
				return typeMatch.Blue;
			}
		}
	}

	/// <summary>
	/// 0 gives vertical and 1 horizontal. Any other value gives both, which CheckMission accepts as
	/// a fallback for a match in either direction.
	/// </summary>
	private orientation fromIntToOrientation(int numDirection){
		switch (numDirection) {
		case 0:
			return orientation.vertical;
		case 1:
			return orientation.horizental;
		default:
			return orientation.both;
		}
	}

	/// <summary>
	/// Maps 0 to 7 onto eight named combos, and any other value gives combo.L, the goal value
	/// CheckMission credits for L-shaped combos.
	/// </summary>
	private combo fromIntToCombo(int numComb){
		switch (numComb) {
		case 0:
			return combo.comboFour;
		case 1:
			return combo.comboFourL;
		case 2:
			return combo.comboL;
		case 3:
			return combo.five;
		case 4:
			return combo.fiveComb;
		case 5:
			return combo.fivefourComb;
		case 6:
			return combo.fiveLBomb;
		case 7:
			return combo.four;
		default:
			return combo.L;
		}
	}

	/// <summary>
	/// Splits a target of ceil(2.5 * levelNBR + 1.5) matches between at most one horizontal and one
	/// vertical goal. For levelNBR 3 the target is 9. firsthalf is drawn from 0 to 9 inclusive,
	/// because the upper bound is count + 1, and the vertical goal gets the rest. The two counts
	/// always add up to the target, and a side that draws 0 is left out.
	/// </summary>
	public void CreateMission (int levelNBR){
		missions.Clear ();
		int count = 0;
		
		count = Mathf.CeilToInt(2.5f*levelNBR+1.5f);
		
		int firsthalf = 0;
		firsthalf = Random.Range(0, count+1);
		
		int secondhalf = 0;
		secondhalf = count - firsthalf;
		
		int timerTemp = 0;
		// With count 9, timerTemp is floor(22.5) = 22 and moveTemp is 63; the two assignments
		// below double each of them into the level.
		timerTemp = Mathf.FloorToInt(2.5f*count);
		
		int moveTemp = 0;
		moveTemp = 7*count;

		missions = new List<LevelConfig> ();
		
		// Range(1, 4) yields 1, 2 or 3, so a move limit is switched on about one time in three.
		CurrentLevel.hasMoveMax = Random.Range (1, 4) == 2;
		
		CurrentLevel.moveMax = timerTemp*2;
		CurrentLevel.timer = moveTemp*2;
		
		if (firsthalf > 0) {
			LevelConfig _lc = new LevelConfig ();

			_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
			_lc.direction = orientation.horizental;
			_lc.nbr = firsthalf;
			
			missions.Add (new LevelConfig (_lc));
		}
		
		if (secondhalf > 0) {
			LevelConfig _lc = new LevelConfig ();

			_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
			_lc.direction = orientation.vertical;
			_lc.nbr = secondhalf;
			
			missions.Add (new LevelConfig (_lc));
		}
		
		// missions and CurrentLevel.Missions become separate lists over the same LevelConfig
		// objects, so a count taken off in CheckMission shows in both.
		CurrentLevel.Missions=new List<LevelConfig>(missions);
	}

	/// <summary>
	/// Loads a level for play. The isJalmenoLime argument is overwritten before use, because the
	/// scene comes from the parity of the id: even ids such as 2 or 4 load the lime scene and odd
	/// ids the cidre one. CurrentLevel is replaced first because DifficultyMissions reads its lime
	/// flag and writes into it. The snapshot is taken after that, so ReplayMission restarts with
	/// the same generated goals rather than drawing new ones.
	/// </summary>
	public void StartMission(LevelUser level,bool isJalmenoLime){
		missions.Clear ();
		CurrentLevel = new LevelUser (level);
		isJalmenoLime = CurrentLevel.id % 2 == 0;
		isLimeJalmeno = isJalmenoLime;
		CurrentLevel.isLimeJalmeno = isJalmenoLime;
		DifficultyMissions (CurrentLevel.id);
		CurrentLevelSave = new LevelUser (CurrentLevel);
		if (isLimeJalmeno) {
			// Loading a scene keeps this object and its state, because Awake marked it
			// DontDestroyOnLoad.
			Application.LoadLevel ("GameSceneJalmenoLime");
		} else {
			Application.LoadLevel ("GameSceneJalmenoCidre");
		}





	}


	/// <summary>
	/// Restarts the level last started with StartMission without drawing new goals.
	/// </summary>
	public void ReplayMission(){
		
		missions.Clear ();


		// Each saved goal is cloned through the LevelConfig copy constructor, so the decrements
		// CheckMission makes during the replay act on the new objects rather than on the saved
		// ones.
		for (int i = 0; i < CurrentLevelSave.Missions.Count; i++) {
			missions.Add(new LevelConfig(CurrentLevelSave.Missions[i]));
		}
		CurrentLevel = new LevelUser (CurrentLevelSave);
		// missions[0] is read here, so the saved level must hold at least one goal or this line
		// throws before any scene loads.
		Debug.Log ("Missions is done " + missions [0].isDone+" nbr "+missions[0].nbr+" current Level "+CurrentLevel.timer);
		// Uses the flag StartMission stored, so a replay returns to the scene the level was first
		// loaded in.
		if (isLimeJalmeno) {
			Application.LoadLevel ("GameSceneJalmenoLime");
		} else {
			Application.LoadLevel ("GameSceneJalmenoCidre");
		}
	}

	/// <summary>
	/// Credits one reported match to at most one unfinished goal, taking the first hit in list
	/// order, and takes one off that goal's count.
	/// </summary>
	public void CheckMission(bool isSpecialCombo,combo comb,typeMatch color,orientation direction){
		// If no object carries the GameController tag, GetComponent is called on null and the call
		// throws.
		if(gc == null){
			gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		}
		
		// An index of -1 means no goal fitted, and nothing is changed then.
		int currentIndex = -1;

		if (isSpecialCombo) {
			// Only a goal flagged specialComb that waits for exactly this combo is taken. When
			// Exists finds any unfinished goal for this combo, the fallbacks below are skipped.
			if (missions.Exists (o => o.comboToReach == comb && !o.isDone)) {
				currentIndex = missions.FindIndex (o => o.specialComb && o.comboToReach == comb && !o.isDone);
			} else {
				
				// Without an exact goal, a compound combo counts toward a basic one. comboFour,
				// comboFourL and fivefourComb feed a comboFour goal; comboL, comboFourL and
				// fiveLBomb feed a combo.L goal; fiveComb, fivefourComb and fiveLBomb feed a five
				// goal. The else-if chain credits one goal, so fivefourComb feeds a five goal only
				// when no comboFour goal is pending.
				if((comb == combo.comboFour || comb == combo.comboFourL || comb == combo.fivefourComb)
				   && missions.Exists (o => o.comboToReach == combo.comboFour && !o.isDone)){
					currentIndex = missions.FindIndex (o => o.specialComb && o.comboToReach == combo.comboFour && !o.isDone);
				}
				else if((comb == combo.comboL || comb == combo.comboFourL || comb == combo.fiveLBomb)
				        && missions.Exists (o => o.comboToReach == combo.L && !o.isDone)){
					currentIndex = missions.FindIndex (o => o.specialComb && o.comboToReach == combo.L && !o.isDone);
				}
				else if((comb == combo.fiveComb || comb == combo.fivefourComb || comb == combo.fiveLBomb)
				        && missions.Exists (o => o.comboToReach == combo.five && !o.isDone)){
					currentIndex = missions.FindIndex (o => o.specialComb && o.comboToReach == combo.five && !o.isDone);
				}
			}
			
		} else {
			// A plain match is tried against four kinds of goal in order. These are same direction
			// and colour, then a 'both' goal of that colour, then same direction with
			// defaultColor, then 'both' with defaultColor. A horizontal red match therefore fills
			// a horizontal red goal before a 'both' red goal, and a defaultColor goal only when no
			// coloured goal fits.
			if (missions.Exists (o => !o.specialComb && o.direction == direction && o.type == color && !o.isDone)) {
				currentIndex = missions.FindIndex (o => !o.specialComb && o.direction == direction && o.type == color && !o.isDone);
			} else if (missions.Exists (o => !o.specialComb && o.direction == orientation.both && o.type == color && !o.isDone)) {
				currentIndex = missions.FindIndex (o => !o.specialComb && o.direction ==  orientation.both && o.type == color && !o.isDone);
			} else if (missions.Exists (o => !o.specialComb && o.direction == direction && o.type == typeMatch.defaultColor && !o.isDone)) {
				currentIndex = missions.FindIndex (o => !o.specialComb && o.direction == direction && o.type == typeMatch.defaultColor && !o.isDone);
			} else if (missions.Exists (o => !o.specialComb && o.direction == orientation.both && o.type == typeMatch.defaultColor && !o.isDone)) {
				currentIndex = missions.FindIndex (o => !o.specialComb && o.direction ==  orientation.both && o.type == typeMatch.defaultColor && !o.isDone);
			}
		}
		
		if (currentIndex != -1) {
			// A goal is marked done when its count reaches exactly 0, so a goal of 3 is finished
			// by the third credited match.
			missions [currentIndex].nbr = missions [currentIndex].nbr - 1;
			if (missions [currentIndex].nbr == 0) {
				missions [currentIndex].isDone = true;
			}

			// The index passed is the goal's position in missions.
			HUDControllerGame.instance.UpdateVisualMission(missions[currentIndex],currentIndex);
		}
	}

	/// <summary>
	/// True when no unfinished goal remains, that is when every goal is done; an empty list also
	/// gives true.
	/// </summary>
	public bool CheckMissionLeft(){
		return !(missions.Exists (o => !o.isDone));
	}
	
	/// <summary>
	/// Earlier tier scheme with hardness = levelNBR/10+1, so levels 0-9 fall in tier 1 and levels
	/// 10-19 in tier 2. It is not called from this class.
	/// </summary>
	public void DifficultyMissionsOldVersion(int levelNBR){
		missions.Clear ();
		int hardness=0;
		hardness=levelNBR/10+1;
		int objective=0,timer=0,nbrMove=0;
		int firstHalf=0;
		int secondHalf=0;		
		// Each tier sets an objective count, a timer and the move limit flag, and splits the
		// objective into one to three goals. Timer and moveMax are written after the switch.
		switch(hardness){
		case 1:
			// Tier 1 has an objective of levelNBR plus 1 to 3 and no move limit. It makes one goal
			// of the full objective, horizontal or vertical on a coin flip, since Range(0, 2)
			// gives 0 or 1.
			objective= levelNBR+Random.Range (1, 4);
			timer = 30+2*objective;
			CurrentLevel.hasMoveMax=false;
			firstHalf= Random.Range (0, 2);
		
			if(firstHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = objective;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = objective;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 2:
			objective= levelNBR+Random.Range (1, 4);
			timer = 30+2*objective;
			CurrentLevel.hasMoveMax=true;
			nbrMove =20+2*objective;
			firstHalf= Random.Range (0, 2);
		
			if(firstHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = objective;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = objective;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 3:
			objective= Mathf.CeilToInt(levelNBR*(1+levelNBR*0.01f))+Random.Range (1, 4);
			timer = 30+4*objective;
			CurrentLevel.hasMoveMax=Random.Range (0, 4) == 2;
			nbrMove =17+2*objective;
			firstHalf= Random.Range (2, objective-5);
			secondHalf= objective-firstHalf;
			if(firstHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 4:
			objective= Mathf.CeilToInt(levelNBR*(1+levelNBR*0.01f))+Random.Range (1, 4);
			timer = 30+4*objective;
			CurrentLevel.hasMoveMax=Random.Range (0, 4) == 2;
			nbrMove =17+2*objective;
			// When either draw is 0, the fallback goal takes the objective minus the other draw,
			// so a goal in the missing direction is still added.
			firstHalf= Random.Range (0, objective-5);
			secondHalf= Random.Range (0, objective-firstHalf);
		
			if(firstHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstHalf;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = objective-secondHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondHalf;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = objective-firstHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 5:
			objective= Mathf.CeilToInt(levelNBR*(1+levelNBR*0.005f));
			// objective/2 is integer division before CeilToInt, so for objective 45 the lower
			// bound is 22 and the objective grows to 67 through 89.
			objective=objective+ Random.Range (Mathf.CeilToInt(objective/2), objective);
			timer = 30+2*objective;
			CurrentLevel.hasMoveMax=Random.Range (0, 4) == 2;
			nbrMove =15+2*objective;
			firstHalf= Random.Range (2, Mathf.CeilToInt(objective/4));
			secondHalf= objective-firstHalf;
		
			if(firstHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstHalf;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = objective-secondHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondHalf;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = objective-firstHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 6:
			objective= Mathf.CeilToInt(levelNBR*(1+levelNBR*0.002f));
			timer = 30+2*objective;
			CurrentLevel.hasMoveMax=Random.Range (0, 4) == 2;
			nbrMove =15+2*objective;
			firstHalf= Random.Range (2, objective-5);
			secondHalf= Random.Range (2, objective-5);
		
			if(firstHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 7:
			objective= Mathf.CeilToInt(levelNBR*(1+levelNBR*0.005f));
			timer = 35+2*objective;
			CurrentLevel.hasMoveMax=Random.Range (0, 4) == 2;
			nbrMove =17+2*objective;
			firstHalf= Random.Range (0, objective-1);
			secondHalf= Random.Range (0, objective-1);
		
			if(firstHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstHalf;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = Random.Range (Mathf.CeilToInt(objective/2), objective-5);
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondHalf;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = Random.Range (Mathf.CeilToInt(objective/2), objective-5);
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 8 :
			objective= Mathf.CeilToInt(levelNBR*(1+levelNBR*0.005f));
			timer = 30+2*objective;
			CurrentLevel.hasMoveMax=Random.Range (0, 4) == 2;
			nbrMove =17+2*objective;
			// Splits the objective three ways: the first goal takes from a quarter to below a
			// half, the second brings the total to three quarters, and the third takes what is
			// left.
			firstHalf= Random.Range (Mathf.CeilToInt(objective/4), Mathf.CeilToInt(objective/2));
			secondHalf= Mathf.CeilToInt(3*objective/4)-firstHalf;
			int thirdHalf =0;
			thirdHalf = objective-(secondHalf+firstHalf);
		
			if(firstHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(thirdHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				if(Random.Range (0, 2) == 1){
					_lc.direction = orientation.vertical;
				}else{
					_lc.direction = orientation.horizental;
				}
				
				_lc.nbr = thirdHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 9 :
			objective= Mathf.CeilToInt(levelNBR*(1+levelNBR*0.005f));
			objective= objective+ Random.Range (Mathf.CeilToInt(3*objective/4), objective);
			timer = 30+2*objective;
			CurrentLevel.hasMoveMax=Random.Range (0, 4) == 2;
			nbrMove =17+2*objective;
			firstHalf= Random.Range (0, Mathf.CeilToInt(objective/2));
			secondHalf= Random.Range (0, Mathf.CeilToInt(objective/2));
			int thirdHalfV2 =0;
			thirdHalfV2 = Random.Range (Mathf.CeilToInt(objective/3), Mathf.CeilToInt(objective/2));
		
			if(firstHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstHalf;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = Random.Range (Mathf.CeilToInt(objective/3), Mathf.CeilToInt(objective/2));
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondHalf;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = Random.Range (Mathf.CeilToInt(objective/3), Mathf.CeilToInt(objective/2));
			
				missions.Add (new LevelConfig (_lc));
			}
			if(thirdHalfV2>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				if(Random.Range (0, 2) == 1){
					_lc.direction = orientation.vertical;
				}else{
					_lc.direction = orientation.horizental;
				}
				_lc.nbr = thirdHalfV2;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		default :
			objective= Mathf.CeilToInt(levelNBR*(1+levelNBR*0.001f));
			timer = 30+2*objective;
			CurrentLevel.hasMoveMax=Random.Range (0, 4) == 2;
			nbrMove =17+2*objective;
			firstHalf= Random.Range (0, objective);
			secondHalf= Random.Range (0, objective);
			int thirdHalfVFinal =0;
			thirdHalfVFinal = Random.Range (0, objective);
		
			if(firstHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondHalf>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondHalf;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(thirdHalfVFinal>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				if(Random.Range (0, 2) == 1){
					_lc.direction = orientation.vertical;
				}else{
					_lc.direction = orientation.horizental;
				}
				_lc.nbr = thirdHalfVFinal;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		}
		CurrentLevel.moveMax=nbrMove;
		// (timer * 30) / 100 is integer division before CeilToInt, so timer 35 gains 1050 / 100 =
		// 10 and becomes 45.
		CurrentLevel.timer = timer + Mathf.CeilToInt( (timer * 30 )/ 100);
		CurrentLevel.Missions=new List<LevelConfig>(missions);
	}
	
	/// <summary>
	/// Maps a level number to a tier. Levels up to 5 give tier 1 and 6 to 9 give tier 2. Each
	/// further ten levels add one tier up to tier 10 for 80 to 89. 90 to 399 give tier 11, 400 to
	/// 499 tier 12, 500 to 599 tier 13, and 600 or more tier 14. Negative numbers fall in tier 1.
	/// </summary>
	private int GetHardness(int LevelNbr)
	{
		if (LevelNbr <= 5)
			return 1;
		
		if (LevelNbr < 10)
			return 2;
		
		if (LevelNbr < 20)
			return 3;
		
		if (LevelNbr < 30)
			return 4;
		
		if (LevelNbr < 40)
			return 5;
		
		if (LevelNbr < 50)
			return 6;
		
		if (LevelNbr < 60)
			return 7;
		
		if (LevelNbr < 70)
			return 8;
		
		if (LevelNbr < 80)
			return 9;
		
		if (LevelNbr < 90)
			return 10;

		if (LevelNbr < 400)
			return 11;

		if (LevelNbr < 500)
			return 12;

		if (LevelNbr < 600)
			return 13;
			
		return 14;
		
	}

	/// <summary>
	/// Returns a colour index from 0 to 4 that differs from both arguments, where -1 means there is
	/// no colour to avoid. Each loop redraws until the value fits; at most two of the five values
	/// are excluded, so each try succeeds with a chance of at least 3 in 5.
	/// </summary>
	private int GetColor (int randomNBR1, int randomNBR2)
	{
		if (randomNBR1 == -1 && randomNBR2 == -1)	
			return Random.Range (0, 5);
		
		if (randomNBR2 == -1)
		{
			int returnVal = 0;
			do
			{
				returnVal = Random.Range (0, 5);
			}while (randomNBR1 == returnVal);
			
			return returnVal;
		}
		
		if (randomNBR1 == -1)
		{
			int returnVal = 0;
			do
			{
				returnVal = Random.Range (0, 5);
			}while (randomNBR2 == returnVal);
			
			return returnVal;
		}
		
		int returnVal2 = 0;
		do
		{
			returnVal2 = Random.Range (0, 5);
		} while ( randomNBR1 == returnVal2 || randomNBR2 == returnVal2);
		
		return returnVal2;
	}
	
	/// <summary>
	/// Generator that StartMission runs. It clears missions, gets the tier from GetHardness, and
	/// per tier sets the objective, timer, move count, move limit flag and goals. Tiers 4 to 6 give
	/// the second goal a colour different from the first. Tiers 8, 9 and 11 onward give all goals
	/// distinct colours. The other tiers draw each colour on its own, so colours may repeat.
	/// </summary>
	public void DifficultyMissions(int levelNBR){
		missions.Clear ();

		int hardness=0;

		hardness=GetHardness(levelNBR);

		int objective=0,timer=0,nbrMove=0;
		
		// Colour indices already used, with -1 meaning none yet, passed to GetColor so that later
		// goals avoid them.
		int baseType = -1;
		int baseType2 = -1;

		int firstObj=0;
		int secondObj=0;
		int thirdObj=0;

		switch(hardness){
		case 1 :
			// Tier 1 covers levels up to 5; level 3 asks for 4 to 6 matches. Timer is written as
			// 0, and nbrMove is never set here, so moveMax ends 0.
			objective= levelNBR+Random.Range (1, 4);
			timer = 0;
			CurrentLevel.hasMoveMax=false;
			firstObj= Random.Range (0, 2);
			
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = objective;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = objective;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 2 :
			// Levels 6 to 9. Level 6 asks for 2 to 5 matches. Objective 4 gives timer 76 and
			// nbrMove 46, which is written to moveMax even though the flag is off.
			objective= levelNBR-5+Random.Range (1, 5);
			timer = 60+4*objective;
			CurrentLevel.hasMoveMax=false;
			nbrMove =30+4*objective;
			firstObj= Random.Range (0, 2);
			
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = objective;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = objective;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 3 :
			// Levels 10 to 19 use the tier 2 sizes, with the move limit on; level 10 asks for 6 to
			// 9 matches.
			objective= levelNBR-5+Random.Range (1, 5);
			timer = 60+4*objective;
			CurrentLevel.hasMoveMax=true;
			nbrMove =30+4*objective;
			firstObj= Random.Range (0, 2);
			
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = objective;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = objective;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 4 :
			// Levels 20 to 29; level 20 gives 11 to 14. The first goal is drawn from 2 to
			// objective - 6 and the vertical goal takes the rest, so objective 12 can split as 4
			// and 8.
			objective= levelNBR-10+Random.Range (1, 5);
			timer = 50+5*objective;
			CurrentLevel.hasMoveMax=false;
			nbrMove =30+4*objective;
			firstObj= Random.Range (2, objective-5);
			secondObj= objective-firstObj;
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				// baseType is recorded only when the first goal is added; otherwise it stays -1
				// and the second colour is unrestricted.
				baseType = Random.Range (0, 5);
				_lc.type = fromIntToTypeMatch (baseType, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondObj>0){
				LevelConfig _lc = new LevelConfig ();

				// baseType2 is still -1 here, so GetColor avoids only the first goal's colour.
				_lc.type = fromIntToTypeMatch (GetColor (baseType, baseType2), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 5 :
			// Levels 30 to 39; level 30 gives 16 to 19. For objective 17 the first goal takes 2 to
			// 7, since 17/2 is 8 and the upper bound is exclusive, and the second takes the rest.
			objective= levelNBR-15+Random.Range (1, 5);
			timer = 40+5*objective;
			CurrentLevel.hasMoveMax=true;
			nbrMove =30+4*objective;
			firstObj= Random.Range (2, objective/2);
			secondObj= objective-firstObj;
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType = Random.Range (0, 5);
				_lc.type = fromIntToTypeMatch (baseType, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (GetColor (baseType, baseType2), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 6 :
			// Levels 40 to 49; level 40 gives 31 to 34. Range(0, 4) == 2 turns the move limit on
			// about one time in four.
			objective= levelNBR-10+Random.Range (1, 5);
			timer = 40+5*objective;
			CurrentLevel.hasMoveMax=Random.Range (0, 4) == 2;
			nbrMove =30+4*objective;
			firstObj= Random.Range (2, objective/2);
			secondObj= objective-firstObj;
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType = Random.Range (0, 5);
				_lc.type = fromIntToTypeMatch (baseType, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (GetColor (baseType, baseType2), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 7 :
			objective= levelNBR-15+Random.Range (1, 5);
			timer = 40+5*objective;
			CurrentLevel.hasMoveMax=false;
			nbrMove =30+4*objective;
			// The first count is drawn from 0..objective/2 and the second from 0..what remains,
			// and the third takes the rest. If the first or second count is 0, a goal of the
			// remainder, when there is one, is added in its place with the other direction.
			firstObj= Random.Range (0, objective/2+1);
			secondObj= Random.Range (0, objective-firstObj+1);
			
			// With objective 37, draws of 10 and 20 leave thirdObj 7. It is only used when one of
			// the draws is 0, so that level asks for 30 matches. When both draws are 0, both
			// fallback goals carry the whole objective.
			thirdObj = objective-(secondObj+firstObj);
			
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstObj;
			
				missions.Add (new LevelConfig (_lc));
			}else if(thirdObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = thirdObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondObj;
			
				missions.Add (new LevelConfig (_lc));
			}else{
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = thirdObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 8 :
			// Levels 60 to 69. For objective 70 the first goal takes 17 to 34, say 20. The second
			// takes 210/4 = 52 minus 20, which is 32, and the third takes 70 - 52 = 18, so the
			// three add up to the objective.
			objective= levelNBR+Random.Range (5, 15);
			timer = 30+4*objective;
			CurrentLevel.hasMoveMax=false;
			nbrMove =17+2*objective;
			firstObj= Random.Range (Mathf.CeilToInt(objective/4), Mathf.CeilToInt(objective/2));
			secondObj= Mathf.CeilToInt(3*objective/4)-firstObj;
			thirdObj = objective-(secondObj+firstObj);
			
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType = Random.Range (0, 5);
				_lc.type = fromIntToTypeMatch (baseType, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondObj>0){
				LevelConfig _lc = new LevelConfig ();

				// Each colour draw avoids the colours already used, so when all three goals are
				// present their colours are distinct.
				baseType2 = GetColor (baseType, baseType2);
				_lc.type = fromIntToTypeMatch (baseType2, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(thirdObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (GetColor (baseType, baseType2), CurrentLevel.isLimeJalmeno);
				// Only the third goal's direction is random; the first is always horizontal and
				// the second vertical.
				if(Random.Range (0, 2) == 1){
					_lc.direction = orientation.vertical;
				}else{
					_lc.direction = orientation.horizental;
				}
				
				_lc.nbr = thirdObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 9 :
			// Levels 70 to 79 use the tier 8 split, with the move limit on and nbrMove 25 + 3 *
			// objective.
			objective= levelNBR+Random.Range (5, 15);
			timer = 30+4*objective;
			CurrentLevel.hasMoveMax=true;
			nbrMove =25+3*objective;
			firstObj= Random.Range (Mathf.CeilToInt(objective/4), Mathf.CeilToInt(objective/2));
			secondObj= Mathf.CeilToInt(3*objective/4)-firstObj;
			thirdObj = objective-(secondObj+firstObj);
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType= Random.Range (0, 5);
				_lc.type = fromIntToTypeMatch (baseType, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType2 = GetColor (baseType, baseType2);
				_lc.type = fromIntToTypeMatch (baseType2, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(thirdObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (GetColor (baseType, baseType2), CurrentLevel.isLimeJalmeno);
				if(Random.Range (0, 2) == 1){
					_lc.direction = orientation.vertical;
				}else{
					_lc.direction = orientation.horizental;
				}
				
				_lc.nbr = thirdObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;

		case 10 :
			// Levels 80 to 89 use the same three-way split, but each colour is drawn on its own,
			// so two goals can share a colour.
			objective= levelNBR+Random.Range (10, 15);
			timer = 30+4*objective;
			CurrentLevel.hasMoveMax=false;
			nbrMove =25+3*objective;
			firstObj= Random.Range (Mathf.CeilToInt(objective/4), Mathf.CeilToInt(objective/2));
			secondObj= Mathf.CeilToInt(3*objective/4)-firstObj;
			thirdObj = objective-(secondObj+firstObj);
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(thirdObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (Random.Range (0, 5), CurrentLevel.isLimeJalmeno);
				if(Random.Range (0, 2) == 1){
					_lc.direction = orientation.vertical;
				}else{
					_lc.direction = orientation.horizental;
				}
				
				_lc.nbr = thirdObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 11 :
			// Levels 90 to 399 add 10 to 19 to the level number and use a timer of 30 + 3 *
			// objective.
			objective= levelNBR+Random.Range (10, 20);
			timer = 30+3*objective;
			CurrentLevel.hasMoveMax=Random.Range (0, 4) == 2;
			nbrMove =25+3*objective;
			firstObj= Random.Range (Mathf.CeilToInt(objective/4), Mathf.CeilToInt(objective/2));
			secondObj= Mathf.CeilToInt(3*objective/4)-firstObj;
			thirdObj = objective-(secondObj+firstObj);
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType= Random.Range (0, 5);
				_lc.type = fromIntToTypeMatch (baseType, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType2 = GetColor (baseType, baseType2);
				_lc.type = fromIntToTypeMatch (baseType2, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(thirdObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (GetColor (baseType, baseType2), CurrentLevel.isLimeJalmeno);
				if(Random.Range (0, 2) == 1){
					_lc.direction = orientation.vertical;
				}else{
					_lc.direction = orientation.horizental;
				}
				
				_lc.nbr = thirdObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;

		case 12:
			// Levels 400 to 499 add 20 to 29. Objective 450 gives timer 30 + 1215 = 1245 and
			// nbrMove 25 + 1125 = 1150.
			objective= levelNBR+Random.Range (20, 30);
			timer = 30+Mathf.FloorToInt(2.7f*objective);
			CurrentLevel.hasMoveMax=Random.Range (0, 2) == 2;
			nbrMove =25+Mathf.FloorToInt(2.5f*objective);
			firstObj= Random.Range (Mathf.CeilToInt(objective/4), Mathf.CeilToInt(objective/2));
			secondObj= Mathf.CeilToInt(3*objective/4)-firstObj;
			thirdObj = objective-(secondObj+firstObj);
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType= Random.Range (0, 5);
				_lc.type = fromIntToTypeMatch (baseType, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType2 = GetColor (baseType, baseType2);
				_lc.type = fromIntToTypeMatch (baseType2, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(thirdObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (GetColor (baseType, baseType2), CurrentLevel.isLimeJalmeno);
				if(Random.Range (0, 2) == 1){
					_lc.direction = orientation.vertical;
				}else{
					_lc.direction = orientation.horizental;
				}
				
				_lc.nbr = thirdObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		case 13 :
			// Levels 500 to 599 add 10 to 19 and scale the move count by 2.4.
			objective= levelNBR+Random.Range (10, 20);
			timer = 30+Mathf.FloorToInt(2.7f*objective);
			CurrentLevel.hasMoveMax=Random.Range (0, 2) == 2;
			nbrMove =25+Mathf.FloorToInt(2.4f*objective);
			firstObj= Random.Range (Mathf.CeilToInt(objective/4), Mathf.CeilToInt(objective/2));
			secondObj= Mathf.CeilToInt(3*objective/4)-firstObj;
			thirdObj = objective-(secondObj+firstObj);
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType= Random.Range (0, 5);
				_lc.type = fromIntToTypeMatch (baseType, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType2 = GetColor (baseType, baseType2);
				_lc.type = fromIntToTypeMatch (baseType2, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(thirdObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (GetColor (baseType, baseType2), CurrentLevel.isLimeJalmeno);
				if(Random.Range (0, 2) == 1){
					_lc.direction = orientation.vertical;
				}else{
					_lc.direction = orientation.horizental;
				}
				
				_lc.nbr = thirdObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		default :
			// Levels 600 and up scale the timer by 2.67 and the move count by 2.1.
			objective= levelNBR+Random.Range (10, 20);
			timer = 30+Mathf.FloorToInt(2.67f*objective);
			CurrentLevel.hasMoveMax=Random.Range (0, 2) == 2;
			nbrMove =25+Mathf.FloorToInt(2.1f*objective);
			firstObj= Random.Range (Mathf.CeilToInt(objective/4), Mathf.CeilToInt(objective/2));
			secondObj= Mathf.CeilToInt(3*objective/4)-firstObj;
			thirdObj = objective-(secondObj+firstObj);
			if(firstObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType= Random.Range (0, 5);
				_lc.type = fromIntToTypeMatch (baseType, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.horizental;
				_lc.nbr = firstObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(secondObj>0){
				LevelConfig _lc = new LevelConfig ();

				baseType2 = GetColor (baseType, baseType2);
				_lc.type = fromIntToTypeMatch (baseType2, CurrentLevel.isLimeJalmeno);
				_lc.direction = orientation.vertical;
				_lc.nbr = secondObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			if(thirdObj>0){
				LevelConfig _lc = new LevelConfig ();

				_lc.type = fromIntToTypeMatch (GetColor (baseType, baseType2), CurrentLevel.isLimeJalmeno);
				if(Random.Range (0, 2) == 1){
					_lc.direction = orientation.vertical;
				}else{
					_lc.direction = orientation.horizental;
				}
				
				_lc.nbr = thirdObj;
			
				missions.Add (new LevelConfig (_lc));
			}
			break;
		}
		// Timer and move count are written as computed, with no padding added.
		CurrentLevel.moveMax=nbrMove;

		CurrentLevel.timer = timer;

		// The new list holds the same LevelConfig objects as missions, so CheckMission's
		// decrements also show through CurrentLevel.Missions.
		CurrentLevel.Missions=new List<LevelConfig>(missions);
	}
}
