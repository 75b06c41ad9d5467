/*
 * Chooses one of nine groups of mission bands from the number and orientation of the missions,
 * shows it, and fills each of its bands with a mission of matching direction. InitMissionPanel
 * hides every group, and Remplir then shows the chosen one and keeps it in usedPanel. usedIndexes
 * stops one mission from filling two bands during a fill. After Remplir, UpdateMission refreshes
 * the band whose stored indexMission matches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class represents a group of mission panel
/// </summary>
public class RemplirMissionPanel : MonoBehaviour {

	//we detail here all the panel that we can use
    public GameObject[] MissionPanel3H;
    public GameObject[] MissionPanel3V;
    public GameObject[] MissionPanel2H;
    public GameObject[] MissionPanel2V;
    public GameObject[] MissionPanel1H1V;
    public GameObject[] MissionPanelH;
    public GameObject[] MissionPanelV;
    public GameObject[] MissionPanel2H1V;
    public GameObject[] MissionPanel1H2V;
    /// <summary>
    /// The group chosen by the last Remplir call; UpdateMission walks it.
    /// </summary>
    private GameObject[] usedPanel;

    /// <summary>
    /// Stays false until Remplir has run, so UpdateMission does nothing before a group exists.
    /// </summary>
    private bool isInit;

    // Use this for initialization
    void Start () {
        isInit = false;
    }

	/// <summary>
	/// Each loop reuses one index across several arrays, so MissionPanel3V, MissionPanel2H1V and
	/// MissionPanel1H2V need at least as many entries as MissionPanel3H, and the 2V and 2H arrays
	/// at least as many as MissionPanel1H1V. It only hides groups and does not touch usedPanel or
	/// isInit.
	/// </summary>
	public void InitMissionPanel(){
		for(int i = 0; i < MissionPanel3H.Length; i++){
	        MissionPanel3H[i].SetActive(false);
	        MissionPanel3V[i].SetActive(false);
	        MissionPanel2H1V[i].SetActive(false);
	        MissionPanel1H2V[i].SetActive(false);
	    }

	    for(int i = 0; i < MissionPanel1H1V.Length; i++){
	        MissionPanel1H1V[i].SetActive(false);
	        MissionPanel2V[i].SetActive(false);
	        MissionPanel2H[i].SetActive(false);
	    }

	    for(int i = 0; i < MissionPanelV.Length; i++){
	        MissionPanelH[i].SetActive(false);
	        MissionPanelV[i].SetActive(false);
	    }

	}

    public void Remplir (List<LevelConfig> listMission, bool isLimeJalmeno) {
    	//here we select the panel to use according to the number and direction of the mission
        if (listMission.Count == 3) {
            if (listMission.FindAll(delegate (LevelConfig o) { return o.direction == orientation.horizental; }).Count == 3) {
                usedPanel = MissionPanel3H;

            } else if (listMission.FindAll(delegate (LevelConfig o) { return o.direction == orientation.vertical; }).Count == 3) {
                usedPanel = MissionPanel3V;
            } else if (listMission.FindAll(delegate (LevelConfig o) { return o.direction == orientation.vertical; }).Count == 2) {
                usedPanel = MissionPanel1H2V;
            } else {
                usedPanel = MissionPanel2H1V;
            }
        } else if (listMission.Count == 2) {
            if (listMission.FindAll(delegate (LevelConfig o) { return o.direction == orientation.vertical; }).Count == 2) {
                usedPanel = MissionPanel2V;
            } else if (listMission.FindAll(delegate (LevelConfig o) { return o.direction == orientation.horizental; }).Count == 2) {
                usedPanel = MissionPanel2H;
            } else {
            	usedPanel = MissionPanel1H1V;
            }
        } else {
            // Counts other than two or three, including zero and one, land here; an empty list or
            // a single vertical mission picks MissionPanelV.
            if (listMission.Exists(delegate (LevelConfig o) { return o.direction == orientation.horizental; })) {
                usedPanel = MissionPanelH;
            } else {
            	usedPanel = MissionPanelV;
            }
        }

        //here we fill the selected panel with the mission we need
        List<int> usedIndexes = new List<int>();
        for(int i = 0; i < usedPanel.Length; i++){
            usedPanel[i].SetActive(true);
            // A horizontal band takes the first unused horizontal mission. When the list has no
            // horizontal mission at all, it takes the first unused vertical one.
            if (usedPanel[i].GetComponent<RemplirMissionBand>().isHorizental) {
                if(listMission.Exists(delegate (LevelConfig o) { return o.direction == orientation.horizental; }))
                {
                    int index = -1;

                    for (int j = 0; j < listMission.Count; j++) {
                        if (listMission[j].direction == orientation.horizental)
                        {
                            if(!usedIndexes.Exists(delegate (int o) { return o == j; })){
                                index = j;
                                // Setting j to Count ends the search at the first match.
                                j = listMission.Count;
                            }
                        }
                    }

                    usedPanel[i].GetComponent<RemplirMissionBand>().RemplirBand(listMission[index], isLimeJalmeno, index);
                    usedIndexes.Add(index);
                }
                else
                {
                    int index = -1;
                    for (int j = 0; j < listMission.Count; j++)
                    {
                        if (listMission[j].direction == orientation.vertical)
                        {
                            if (!usedIndexes.Exists(delegate (int o) { return o == j; })){
                                index = j;
                                j = listMission.Count;
                            }
                        }
                    }

                    usedPanel[i].GetComponent<RemplirMissionBand>().RemplirBand(listMission[index], isLimeJalmeno, index);
                    usedIndexes.Add(index);
                }
            }
            else
            {
                // A vertical band takes the first unused vertical mission. For missions H, V, V in
                // group 1H2V, the H band gets 0 and the V bands get 1 and 2 in band order.
                int index = -1;
                for (int j = 0; j < listMission.Count; j++)
                {
                    if (listMission[j].direction == orientation.vertical)
                    {
                        if (!usedIndexes.Exists(delegate (int o) { return o == j; })){
                            index = j;
                            j = listMission.Count;
                        }
                    }
                }


                usedPanel[i].GetComponent<RemplirMissionBand>().RemplirBand(listMission[index], isLimeJalmeno, index);
                usedIndexes.Add(index);
            }
        }
        isInit = true;
    }

    /// <summary>
    /// Refreshes every band in the current group whose indexMission equals the given list position
    /// from Remplir.
    /// </summary>
    public void UpdateMission(LevelConfig _mission, bool isLimeJalmeno, int indexMission){
        if(isInit){
            for(int i = 0; i < usedPanel.Length; i++){
                if(usedPanel[i].GetComponent<RemplirMissionBand>().indexMission == indexMission){
                    usedPanel[i].GetComponent<RemplirMissionBand>().RemplirBand(_mission, isLimeJalmeno, indexMission);
                }
            }
        }
    }
}
