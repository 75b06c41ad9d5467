//direction of a match
public enum orientation {
	vertical,
	horizental,
	both	//either direction
}
