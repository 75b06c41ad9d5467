/*
 * Shows one mission in a band: the required count as "NX" (e.g. nbr 12 gives "12X") and sprites
 * for what must be matched. A finished mission only dims the existing sprites and label to
 * translucent black and leaves their names and visibility as they were. An unfinished combo
 * mission shows one or two combo sprites and hides the third, and an unfinished colour mission
 * puts the same bubble sprite on every entry. indexMission records the mission's position in its
 * list so that RemplirMissionPanel.UpdateMission can find this band again, and the panel reads
 * isHorizental to choose which direction of mission to give it.
 */
using UnityEngine;

/// <summary>
/// This class represents a mission panel
/// </summary>
public class RemplirMissionBand : MonoBehaviour {

    public UILabel countLabel;
    /// <summary>
    /// The combo branch addresses entries 0 to 2, so it needs at least three sprites; the colour
    /// branch uses every entry.
    /// </summary>
    public UISprite[] spritesMission;
    /// <summary>
    /// Position of the mission in the list given to RemplirMissionPanel.Remplir; UpdateMission
    /// looks bands up by it.
    /// </summary>
    public int indexMission;
    /// <summary>
    /// Set per band in the scene; not read here, but the mission panel uses it to match horizontal
    /// or vertical missions.
    /// </summary>
    public bool isHorizental;
    private bool IsInit;

    // Use this for initialization
    void Start () {
        // Start runs on the first frame after the object is enabled, so a RemplirBand call made
        // before that would see IsInit set back to false.
        IsInit = false;
    }

    /// <summary>
    /// Called again whenever the mission changes, since each call rewrites the label and sprites
    /// from the given config.
    /// </summary>
    public void RemplirBand(LevelConfig mission, bool isLimeJalmeno, int _indexMission){


        indexMission = _indexMission;

        countLabel.text = mission.nbr.ToString() + "X";

        //checks if the mission is done
        if(mission.isDone){
            for(int i = 0; i < spritesMission.Length; i++){
                spritesMission[i].color = new Color(0, 0, 0, 0.59f);
            }
            countLabel.color = new Color(0, 0, 0, 0.59f);
        }else{

            // Colours go back to white so that a band dimmed by an earlier fill looks normal
            // again.
            for(int i = 0; i < spritesMission.Length; i++){
                spritesMission[i].color = Color.white;    
                
            }
            countLabel.color = Color.black;
            //checks if the mission is about a combo or a specific bubble

            if(mission.specialComb){
                // Each case shows sprite 0 and hides sprite 2. Two-part combos such as comboFour
                // also show sprite 1, and single combos hide it. A comboToReach with no case
                // leaves the sprites as they were.
                switch(mission.comboToReach){
                    case combo.four:
                    spritesMission[0].gameObject.SetActive(true);
                    spritesMission[0].spriteName =  "ORANGE_4H";
                    spritesMission[1].gameObject.SetActive(false);
                    spritesMission[2].gameObject.SetActive(false);
                    break;
                    case combo.L:
                    spritesMission[0].gameObject.SetActive(true);
                    spritesMission[0].spriteName =  "GREEN_5";
                    spritesMission[1].gameObject.SetActive(false);
                    spritesMission[2].gameObject.SetActive(false);
                    break;
                    case combo.five:
                    spritesMission[0].gameObject.SetActive(true);
                    spritesMission[0].spriteName =  "AllColor";
                    spritesMission[1].gameObject.SetActive(false);
                    spritesMission[2].gameObject.SetActive(false);
                    break;

                    case combo.comboFour:
                    spritesMission[0].gameObject.SetActive(true);
                    spritesMission[0].spriteName =  "RED_4H";
                    spritesMission[1].gameObject.SetActive(true);
                    spritesMission[1].spriteName =  "BLUE_4V";
                    spritesMission[2].gameObject.SetActive(false);
                    break;

                    case combo.comboFourL:
                    spritesMission[0].gameObject.SetActive(true);
                    spritesMission[0].spriteName =  "PINK_4V";
                    spritesMission[1].gameObject.SetActive(true);
                    spritesMission[1].spriteName =  "BLUE_5";
                    spritesMission[2].gameObject.SetActive(false);
                    break;
                    case combo.comboL:
                    spritesMission[0].gameObject.SetActive(true);
                    spritesMission[0].spriteName =  "YELLOW_5";
                    spritesMission[1].gameObject.SetActive(true);
                    spritesMission[1].spriteName =  "GREEN_5";
                    spritesMission[2].gameObject.SetActive(false);
                    break;

                    case combo.fivefourComb:
                    spritesMission[0].gameObject.SetActive(true);
                    spritesMission[0].spriteName =  "RED_4V";
                    spritesMission[1].gameObject.SetActive(true);
                    spritesMission[1].spriteName =  "AllColor";

                    spritesMission[2].gameObject.SetActive(false);
                    break;
                    case combo.fiveComb:
                    spritesMission[0].gameObject.SetActive(true);
                    spritesMission[0].spriteName =  "AllColor";
                    spritesMission[1].gameObject.SetActive(true);
                    spritesMission[1].spriteName =  "AllColor";

                    spritesMission[2].gameObject.SetActive(false);
                    break;
                    case combo.fiveLBomb:
                    spritesMission[0].gameObject.SetActive(true);
                    spritesMission[0].spriteName =  "BLUE_5";
                    spritesMission[1].gameObject.SetActive(true);
                    spritesMission[1].spriteName =  "AllColor";
                    spritesMission[2].gameObject.SetActive(false);
                    break;
                }
            }else{

                string btype = string.Empty;

                // Any type not listed falls back to the hidden bubble sprite.
                switch(mission.type){ 
                    case typeMatch.DarkGrey:
                    btype = "img_dark_grey_bubble";
                    break;
                    case typeMatch.Orange:
                    btype = "img_orange_bubble";
                    break;
                    case typeMatch.Pink:
                    btype = "img_pink_bubble";
                    break;
                    case typeMatch.Red:
                    btype = "img_red_bubble";
                    break;
                    case typeMatch.Blue:
                    btype = "img_blue_bubble";
                    break;
                    case typeMatch.Yellow:
                    btype = "img_yellow_bubble";
                    break;
                    case typeMatch.Green:
                    btype = "img_green_bubble";
                    break;
                    case typeMatch.Grey:
                    btype = "img_grey_bubble";
                    break;
                    case typeMatch.LightGreen:
                    btype = "img_light_green_bubble";
                    break;
                    case typeMatch.Turquoise:
                    btype = "img_turquoise_bubble";
                    break;
                    default:
                    btype = "img_bubble_hidden";
                    break;
                }
            

                // Every sprite is shown again with the same bubble, which also restores sprites
                // hidden by an earlier combo fill. With three entries, a Red mission shows three
                // red bubbles.
                for(int i = 0; i < spritesMission.Length; i++){
                    spritesMission[i].gameObject.SetActive(true);
                    spritesMission[i].spriteName = btype;
                }

            }
           

        }
        IsInit = true;
    }
}
