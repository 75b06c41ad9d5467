//kinds of bonus the player can use in a game
public enum BonusType {
	timer30,
	timer60,
	score,
	furyMode,
	continueButton
}
