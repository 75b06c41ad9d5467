//special matches a mission can ask for
public enum combo {
	noComb,
	four,
	L,
	five,
	comboFour,
	comboFourL,
	comboL,
	fiveComb,
	fivefourComb,
	fiveLBomb
}
