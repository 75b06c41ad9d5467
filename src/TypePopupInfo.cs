//messages shown in the info popup
public enum TypePopupInfo {
	SendBonusCode,
	codeBonusAllowed = SendBonusCode	//UserManager's name for the same message: a code was accepted
}
