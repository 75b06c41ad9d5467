/// <summary>
/// Player gender; User reads "female" as F and any other value as M.
/// </summary>
public enum UserGender {
	M,
	F
}
