/*
 * Writes a French message for an error or info type on the popup label, then hands the same type
 * to the OK button. The flag passed with it is true for errors and false for info.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Writes the message of the error and info popups and sets their OK button.
/// </summary>
public class RemplirPopupError : MonoBehaviour {

	public UILabel LabelMessage;
	public ButtonOKPopupError ButtonOK;

	public void RemplirErrorPopup(TypePopupError type, JSONNode json){
		// A type with no case leaves the label's earlier text in place; each of the 13
		// TypePopupError members has a case here.
		switch(type){
			case TypePopupError.FBConnect:
				LabelMessage.text = "La connexion à Facebook a échoué. Veuillez réessayer.";
				break;
			case TypePopupError.GetUser:
				LabelMessage.text = "Impossible de récupérer votre profil. Veuillez vous reconnecter.";
				break;
			case TypePopupError.SendUserProfile:
				LabelMessage.text = "L'envoi de votre inscription a échoué. Veuillez réessayer.";
				break;
			// The two level-result errors share one message.
			case TypePopupError.CompletedLevelInfo:
			case TypePopupError.SendUserLevelInfo:
				LabelMessage.text = "L'enregistrement du résultat de la mission a échoué.";
				break;
			case TypePopupError.SendBonusCodeError:
				LabelMessage.text = "Ce code n'est pas valide.";
				break;
			case TypePopupError.SendBonusCodeNotAllowed:
				LabelMessage.text = "Ce code a déjà été utilisé.";
				break;
			case TypePopupError.SendBonusCodeMalformed:
				LabelMessage.text = "Ce code est mal écrit : il doit contenir 8 lettres ou chiffres.";
				break;
			case TypePopupError.ConsumeLifeError:
				LabelMessage.text = "Erreur de connexion. Veuillez réessayer.";
				break;
			case TypePopupError.ConsumeLifeNoMoreLife:
				LabelMessage.text = "Vous n'avez plus de vie ! Attendez la prochaine ou demandez de l'aide à vos amis.";
				break;
			case TypePopupError.Leaderboard:
				LabelMessage.text = "Impossible de charger le classement.";
				break;
			case TypePopupError.LifeInvite:
				LabelMessage.text = "L'envoi de votre demande de vie a échoué.";
				break;
			case TypePopupError.LifeInviteReceived:
				LabelMessage.text = "La réponse à la demande de vie a échoué.";
				break;
		}
		// Runs after the switch for every type, with true marking the error popup.
		ButtonOK.setButtonError(type, true);
	}

	public void RemplirPopupInfo(TypePopupInfo type, JSONNode json){
		// TypePopupInfo.codeBonusAllowed has the same value as SendBonusCode, so it also lands in
		// this case.
		switch(type){
			case TypePopupInfo.SendBonusCode:
				LabelMessage.text = "Votre code a été accepté : vous avez gagné un bonus !";
				break;
		}
		// false marks the info popup for ButtonOK.
		ButtonOK.setButtonInfo(type, false);
	}
}
