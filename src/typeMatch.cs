//colors of the pieces: the first five are the Cidre theme, the next five the Lime theme
public enum typeMatch {
	DarkGrey,
	Orange,
	Pink,
	Red,
	Yellow,
	Blue,
	Green,
	Grey,
	LightGreen,
	Turquoise,
	defaultColor	//any color
}
