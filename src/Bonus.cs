using System;
using SimpleJSON;

public class Bonus {
	public string nameBonus;	//server key: "X1" to "X5"
	public int qte;				//quantity

	public Bonus() {
		nameBonus = String.Empty;
		qte = 0;
	}

	public Bonus(Bonus temp) {
		this.nameBonus = temp.nameBonus;
		this.qte = temp.qte;
	}

	//constructor with json result of the server: {"key_value": "X1", "qty": 2}
	public Bonus(JSONNode jsonResponse) {
		char[] charsToTrim = {'"'};
		this.nameBonus = jsonResponse["key_value"].Value.Trim(charsToTrim);
		this.qte = jsonResponse["qty"].AsInt;
	}

	public BonusType fromStringToBonusType() {
		switch (nameBonus) {
		case "X1":
			return BonusType.timer30;
		case "X2":
			return BonusType.timer60;
		case "X3":
			return BonusType.score;
		case "X4":
			return BonusType.furyMode;
		default:
			// "X5" and any unknown name: continue, as the default branch of GameController.ActivateBonus.
			return BonusType.continueButton;
		}
	}
}
