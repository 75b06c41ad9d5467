/*
 * Fills the end-of-level popup by showing one of three containers (win, lose or cheat) and hiding
 * the other two; the cheat flag overrides the win flag. On a win it writes the score texts, picks
 * the background sprite from isLimeJalmeno and passes the level and score to the share button. On
 * a loss it offers the continue button only when the player owns that bonus.
 */
using UnityEngine;

public class AffichePopupGameOver : MonoBehaviour {
	public UILabel MessageLose;
	public UILabel MessageWinScore;
	public UILabel MessageWinScoreGeneral;
	public UISprite SpritePopup;
	public GameObject buttonBonusContinue;
	public GameObject ButtonShare;
	public GameObject ContainerWin;
	public GameObject ContainerLose;
	public GameObject ContainerCheat;
	GameController gc;

	public void RemplirPopup(bool win, bool cheat, long score, long scoreGeneral, int idLevel, bool isLimeJalmeno) {
		// The GameController is looked up on every call, so an object tagged GameController must
		// be in the scene when the popup is filled.
		gc = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ();
		if (cheat == false) {
			if (win == true) {

				ContainerLose.SetActive(false);
				ContainerWin.SetActive(true);
				ContainerCheat.SetActive(false);
				MessageWinScore.text = "Vous avez terminé la mission avec succés et vous avez gagné "+ score +" points!" ;
				MessageWinScoreGeneral.text = "Votre score général est maintenant de "+ scoreGeneral;

				if (isLimeJalmeno) {
					SpritePopup.spriteName = "bg_popup_sa77it_lime";
				} else {
					SpritePopup.spriteName = "bg_popup_sa77it_cidre";
				}
				ButtonShare.GetComponent<ButtonShareFacebook>().InitButton(idLevel, score);
			} else {
				ContainerLose.SetActive(true);
				ContainerWin.SetActive(false);
				ContainerCheat.SetActive(false);
				MessageLose.text = "Vous n'avez pas réussi à terminer la mission "+ idLevel +" à temps.\nVotre score général est maintenant de "+ scoreGeneral;
				// The continue button shows only when a continueButton bonus exists and its qte is
				// above zero; a missing entry or a qte of 0 both hide it.
				if(gc.Player.Bonuses.Exists(o=>o.fromStringToBonusType()==BonusType.continueButton)){
					if(gc.Player.Bonuses.Find(o=>o.fromStringToBonusType()==BonusType.continueButton).qte > 0){
						buttonBonusContinue.SetActive(true);
					}else{
						buttonBonusContinue.SetActive(false);
					}
				}else{
					buttonBonusContinue.SetActive(false);
				}
			}
		} else {
			ContainerLose.SetActive (false);
			ContainerWin.SetActive (false);
			ContainerCheat.SetActive (true);
		}
	}
}
