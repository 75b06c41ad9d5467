/*
 * Holds a profile form. Field values arrive through the Save* setters or from remplirContainer,
 * and ValiderFormulaire checks them, showing one error object per failing field. Only when every
 * check passes does it save through UserManager and switch the HUD to the play screen. Start hides
 * all error objects, so errors appear only after a validation.
 */
using UnityEngine;

public class RemplirFormulaire : MonoBehaviour {
	private string NamePlayer;
	private string FirstName;
	private string Email;
	private string CIN;
	private string NTel;
	private string Age;

	public GameObject ErreurNamePlayer;
	public GameObject ErreurFirstName;
	public GameObject ErreurEmail;
	public GameObject ErreurCIN;
	public GameObject ErreurNTel;
	public GameObject ErreurAge;
	public GameObject ErreurReglement;

	UserManager userMan;

	public UILabel LabelNamePlayer;
	public UILabel LabelFirstName;
	public UILabel LabelEmail;
	public UILabel LabelCIN;
	public UILabel LabelNTel;
	public UILabel LabelAge;

	/// <summary>
	/// Set to true in Awake, and ValidReglement flips it; an odd number of toggles makes the rules
	/// check fail.
	/// </summary>
	public bool isCheckedReglement;
	
	public void Awake () {
		NamePlayer =  string.Empty;
		FirstName =  string.Empty;
		Email =  string.Empty;
		CIN =  string.Empty;
		NTel = string.Empty;
		Age = string.Empty;
		isCheckedReglement = true;
	}

	public void Start () {
		ErreurNamePlayer.SetActive (false);
		ErreurFirstName.SetActive (false);
		ErreurEmail.SetActive (false);
		ErreurCIN.SetActive (false);
		ErreurNTel.SetActive (false);
		ErreurAge.SetActive (false);
		ErreurReglement.SetActive(false);
	}

	public void remplirContainer (User player) {

		NamePlayer = player.LastName;
		FirstName = player.FirstName;
		Email = player.Mail;
		CIN = player.CIN;
		NTel = player.Phone;
		Age = player.Age.ToString();
		// The string "Null" in the player record is treated as no value, so the CIN and phone
		// fields show empty instead of that word.
		if (player.CIN != "Null") {
			CIN = player.CIN;
		} else {
			CIN = string.Empty;
		}
		if (player.Phone != "Null") {
			NTel = player.Phone;
		} else {
			NTel = string.Empty;
		}

		LabelNamePlayer.text = NamePlayer;
		LabelFirstName.text = FirstName;
		LabelEmail.text = Email;
		LabelCIN.text = CIN;
		LabelNTel.text = NTel;
		LabelAge.text = Age;


	}

	public void ValiderFormulaire () {
		// Every check runs even after one fails, so all error objects reflect the current values
		// at once.
		bool ValidForm = true;

		if (NamePlayer == string.Empty) {
			ErreurNamePlayer.SetActive (true);
			ValidForm = false;
		} else {
			ErreurNamePlayer.SetActive (false);
		}
		if (FirstName == string.Empty) {
			ValidForm = false;
			ErreurFirstName.SetActive (true);
		} else {
			ErreurFirstName.SetActive (false);
		}
		if (Email == string.Empty) {
			ValidForm = false;
			ErreurEmail.SetActive (true);
		} else if (Email.IndexOf ("@") < 0 || Email.IndexOf(".") < 1) {
			ValidForm = false;
			ErreurEmail.SetActive (true);
		} else {
			ErreurEmail.SetActive (false);
		}
		if (isCheckedReglement == false) {
			ValidForm = false;
			ErreurReglement.SetActive (true);
		} else {
			ErreurReglement.SetActive (false);
		}
		// A phone of 7 characters or fewer fails.
		if (NTel == string.Empty || NTel.Length < 8) {
			ValidForm = false;
			ErreurNTel.SetActive (true);
		} else {
			ErreurNTel.SetActive (false);
		}

		// Age is checked only for being non-empty; SaveFormulaire later parses it as an integer.
		if (Age == string.Empty) {
			ValidForm = false;
			ErreurAge.SetActive (true);
		} else {
			ErreurAge.SetActive (false);
		}

		if (ValidForm) {
			if (userMan == null) {
				userMan = GameObject.FindGameObjectWithTag ("UserManager").GetComponent<UserManager> ();
			}
			// The gender argument is always "M" here, so SaveFormulaire sets UserGender.M.
			userMan.SaveFormulaire(NamePlayer, FirstName, Email, CIN, NTel, Age, "M");
			HudControllerScene.instance.AffichePlayScreen(false);
		}

	}

	public void ValidReglement () {
		isCheckedReglement = !isCheckedReglement;
	}


	public void SavePseudo (string character) {
	}

	public void SaveName (string character) {
		NamePlayer = character;
	}

	public void SaveFirstName (string character) {
		FirstName = character;
	}


	public void SaveEmail (string character) {
		Email = character;
	}

	public void SaveCIN (string character) {
		CIN = character;
	}

	public void SaveNTel (string character) {
		NTel = character;
	}
	public void SaveAge (string character) {
		Age = character;
	}



	public void SaveSexe (string character) {

	}
	public void SaveJourBD (string character) {
		
		Debug.Log (character);
		
	}
	public void SaveMoisBD (string character) {
		
		Debug.Log (character);
		
	}
	public void SaveAnnee (string character) {
		
	}
}
