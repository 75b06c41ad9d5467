/*
 * Fills the mission briefing panel from a LevelUser: the mission number, the time, the move limit
 * when there is one, and one label per goal. Goal labels with no matching goal are hidden.
 */
using UnityEngine;

/// <summary>
/// Description panel shown before a mission: number, time, moves and one line per goal.
/// </summary>
public class RemplirDescriptionsMission : MonoBehaviour {

	public UILabel LabelMission;
	public UILabel LabelTime;
	public UILabel LabelMoves;
	public UILabel[] LabelsObjectif;

	// Indexed by typeMatch and orientation.
	private string[] couleurs = { "gris foncé", "orange", "rose", "rouge", "jaune", "bleu", "vert", "gris", "vert clair", "turquoise", "toutes couleurs" };
	private string[] directions = { "vertical", "horizontal", "vertical ou horizontal" };

	public void RemplirMissionsDescription(LevelUser level){
		LabelMission.text = "Mission " + level.id;
		LabelTime.text = "Temps : " + level.timer + " secondes";
		// The moves label is hidden when the level has no move limit.
		LabelMoves.gameObject.SetActive(level.hasMoveMax);
		LabelMoves.text = level.hasMoveMax ? "Coups : " + level.moveMax : string.Empty;

		// Walks the fixed label slots, not the goals: slots past Missions.Count are hidden, and
		// goals past LabelsObjectif.Length are never shown.
		for(int i = 0; i < LabelsObjectif.Length; i++){
			if(i < level.Missions.Count){
				LevelConfig goal = level.Missions[i];
				LabelsObjectif[i].gameObject.SetActive(true);
				if(goal.specialComb){
					// The combo enum name is written as it stands, e.g. "2 x combo four".
					LabelsObjectif[i].text = goal.nbr + " x combo " + goal.comboToReach;
				}else{
					// couleurs and directions must keep the order and length of typeMatch and
					// orientation: 3 Blue (index 5) vertical (index 0) matches give "3 x bleu -
					// vertical".
					LabelsObjectif[i].text = goal.nbr + " x " + couleurs[(int)goal.type] + " - " + directions[(int)goal.direction];
				}
			}else{
				LabelsObjectif[i].gameObject.SetActive(false);
			}
		}
	}
}
