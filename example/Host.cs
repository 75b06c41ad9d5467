// Unity's part of the game (the host): loads MenuScene, then reads the player's commands from
// standard input, one a line, and prints the screen on `show`. Every command but `wait` is
// followed by one frame.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host {

	/// <summary>
	/// Reads commands until standard input ends, when ReadLine returns null, and writes only
	/// nonempty results; every nonempty result Run returns ends in a newline, so replies never run
	/// together.
	/// </summary>
	public static void Main (string[] args) {
		// Start runs once before the loop, so the menu is loaded before any command is read.
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string output = Run(line);
			if (output.Length > 0) {
				Console.Write(output);
			}
		}
	}

	/// <summary>
	/// Registers the scenes and loads the menu, as Unity does with the first scene of a build.
	/// </summary>
	public static void Start () {
		// Registration comes first because LoadLevel names MenuScene, which Scenes.Register ties
		// to BuildMenu.
		Scenes.Register();
		Application.LoadLevel("MenuScene");
		Engine.Frame();
		Engine.Frame();
	}

	public static string Run (string line) {
		// Splits into at most three words so the text given to type keeps its spaces: "type
		// InputNom Jean Dupont" gives type, InputNom and "Jean Dupont"; repeated spaces are
		// dropped as empty entries.
		string[] words = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		// A blank line returns nothing and runs no frame.
		if (words.Length == 0) {
			return string.Empty;
		}
		string output = string.Empty;
		try {
			switch (words[0]) {
				case "show":
					return Show();
				case "wait":
					// Invariant culture, so "0.5" means half a second whatever the machine's
					// locale; a missing or bad number throws and is reported below.
					Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
					return string.Empty;
				case "click":
					output = Click(words[1]);
					break;
				case "type":
					Find<UIInput>(words[1]).Submit(words.Length > 2 ? words[2] : string.Empty);
					break;
				case "slide":
					Find<UISlider>(words[1]).value = float.Parse(words[2], CultureInfo.InvariantCulture);
					break;
				case "match":
					// match can have four words, more than the three-way split keeps, so the line
					// is split again without a limit: "match red horizontal 4" asks for 4 pieces,
					// and without the last word 3 are used.
					string[] move = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					int pieces = move.Length > 3 ? int.Parse(move[3]) : 3;
					// A false result from the board becomes a message, and the frame still runs.
					output = Board().Match(Parse<typeMatch>(move[1]), Parse<orientation>(move[2]), pieces) ? string.Empty : "le plateau ne prend pas de coup maintenant\n";
					break;
				case "combo":
					output = Board().Combo(Parse<combo>(words[1])) ? string.Empty : "le plateau ne prend pas de coup maintenant\n";
					break;
				case "collect":
					Board().Collect();
					break;
				case "like":
					FB.Like(FacebookController.idPageFacebook);
					break;
				default:
					// An unknown command returns the usage line and, like show and wait, skips the
					// frame.
					return "commandes : show, click NOM, type NOM TEXTE, slide NOM VALEUR, wait SECONDES, match COULEUR DIRECTION [N], combo NOM, collect, like\n";
			}
		} catch (Exception e) {
			// Any failure, such as a missing word (IndexOutOfRangeException), an unknown object
			// name or a bad number, becomes its message; the frame below still follows.
			output = e.Message + "\n";
		}
		Engine.Frame();
		return output;
	}

	/// <summary>
	/// Throws while no board is set; Run prints the message.
	/// </summary>
	static GameManager Board () {
		if (JMFUtils.gm == null) {
			throw new InvalidOperationException("aucun plateau en jeu");
		}
		return JMFUtils.gm;
	}

	/// <summary>
	/// Names match whatever their case; an unknown name throws.
	/// </summary>
	static T Parse<T> (string text) {
		return (T)Enum.Parse(typeof(T), text, true);
	}

	/// <summary>
	/// Roots are searched in order, each depth-first, so the first match wins when two objects
	/// share a name.
	/// </summary>
	static GameObject FindObject (string name) {
		foreach (GameObject root in Engine.Roots) {
			GameObject found = FindIn(root.transform, name);
			if (found != null) {
				return found;
			}
		}
		throw new ArgumentException(name + " n'est pas à l'écran");
	}

	/// <summary>
	/// An inactive object hides its whole subtree. Only objects with a Collider, UIInput or
	/// UISlider can match, so a label named like a button does not shadow it.
	/// </summary>
	static GameObject FindIn (Transform t, string name) {
		if (!t.gameObject.activeInHierarchy) {
			return null;
		}
		if (t.gameObject.name == name && (t.GetComponent<Collider>() != null || t.GetComponent<UIInput>() != null || t.GetComponent<UISlider>() != null)) {
			return t.gameObject;
		}
		for (int i = 0; i < t.childCount; i++) {
			GameObject found = FindIn(t.GetChild(i), name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	static T Find<T> (string name) where T : Component {
		// The object may have matched through another of those components, so the one asked for is
		// checked here.
		T component = FindObject(name).GetComponent<T>();
		if (component == null) {
			throw new ArgumentException(name + " n'est pas un " + typeof(T).Name);
		}
		return component;
	}

	/// <summary>
	/// NGUI sends OnClick to the object whose collider was hit; a disabled collider takes no click.
	/// </summary>
	static string Click (string name) {
		GameObject button = FindObject(name);
		if (!button.collider.enabled) {
			return name + " est désactivé\n";
		}
		// SendMessage also reaches private OnClick methods, such as the one in ButtonBackToMenu.
		button.SendMessage("OnClick");
		return string.Empty;
	}

	/// <summary>
	/// Each object active in the hierarchy, indented, with what it shows.
	/// </summary>
	public static string Show () {
		StringBuilder screen = new StringBuilder();
		screen.Append("[" + Application.loadedLevelName + "]\n");
		foreach (GameObject root in Engine.Roots) {
			Show(root.transform, 0, screen);
		}
		return screen.Append('\n').ToString();
	}

	/// <summary>
	/// Preorder walk: each object's line comes before its children, indented two spaces per level,
	/// so a grandchild of a root starts with four spaces.
	/// </summary>
	static void Show (Transform t, int depth, StringBuilder screen) {
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy) {
			return;
		}
		screen.Append(new string(' ', 2 * depth)).Append(go.name);
		UILabel label = go.GetComponent<UILabel>();
		if (label != null && label.text.Length > 0) {
			// Newlines inside a label are written as \n so each object keeps one line.
			screen.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
			// Transparency is tested first, so a faded yellow label reads grisé; any color with
			// red above 0.5 and blue below 0.5 counts as jaune, e.g. (1, 0.8, 0.2).
			if (label.color.a < 1f) {
				screen.Append(" {grisé}");
			} else if (label.color.b < 0.5f && label.color.r > 0.5f) {
				screen.Append(" {jaune}");
			}
		}
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.spriteName.Length > 0) {
			screen.Append(" (").Append(sprite.spriteName).Append(')');
		}
		UIInput input = go.GetComponent<UIInput>();
		if (input != null) {
			screen.Append(" [").Append(input.value).Append(']');
		}
		UISlider slider = go.GetComponent<UISlider>();
		if (slider != null) {
			screen.Append(" <").Append(slider.value.ToString(CultureInfo.InvariantCulture)).Append('>');
		}
		if (go.collider != null && !go.collider.enabled) {
			screen.Append(" [off]");
		}
		WinningConditions wc = go.GetComponent<WinningConditions>();
		// Shown only while the mission plays; time left is rounded up, so 12.1 s prints as 13.
		if (wc != null && wc.isPlaying) {
			screen.Append(" score ").Append(wc.score);
			if (wc.timeMax > 0) {
				screen.Append(", temps ").Append(Mathf.CeilToInt(wc.TimeLeft())).Append(" s");
			}
			if (wc.hasMoveMax) {
				// Moves left: moveMax 20 with moveUsed 7 prints coups 13.
				screen.Append(", coups ").Append(wc.moveMax - wc.moveUsed);
			}
		}
		GameManager board = go.GetComponent<GameManager>();
		if (board != null && (board.lettersOnBoard.Count > 0 || board.bonusesOnBoard.Count > 0)) {
			screen.Append(" lettres [").Append(string.Join(",", board.lettersOnBoard)).Append("] bonus [").Append(string.Join(",", board.bonusesOnBoard)).Append(']');
		}
		screen.Append('\n');
		for (int i = 0; i < t.childCount; i++) {
			Show(t.GetChild(i), depth + 1, screen);
		}
	}
}
