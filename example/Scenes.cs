// Unity's part of the game (the host): what the scene files held. Each builder makes its objects
// inactive, sets their fields, then activates them, so Awake already sees wired fields.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// Both game scenes share one builder; BuildGame tells them apart by the loaded level name when
	/// it picks the can sprite.
	/// </summary>
	public static void Register () {
		Engine.RegisterScene("MenuScene", BuildMenu);
		Engine.RegisterScene("GameSceneJalmenoLime", BuildGame);
		Engine.RegisterScene("GameSceneJalmenoCidre", BuildGame);
	}

	#region Helpers
	/// <summary>
	/// A root object, inactive until the builder has set everything.
	/// </summary>
	static GameObject Root (string name, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		// Only roots are made inactive; everything below stays inactive in the hierarchy until its
		// root is activated at the end of the builder.
		go.SetActive(false);
		go.tag = tag;
		return go;
	}

	/// <summary>
	/// Children keep their own active flag, so activating the root wakes them all at once.
	/// </summary>
	static GameObject Child (GameObject parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Child (Component parent, string name) {
		return Child(parent.gameObject, name);
	}

	/// <summary>
	/// A controller that lives through the scenes: a root of its class's name and tag.
	/// </summary>
	static void Persistent<T> (List<GameObject> roots) where T : Component {
		GameObject go = Root(typeof(T).Name, typeof(T).Name);
		go.AddComponent<T>();
		roots.Add(go);
	}

	static T Add<T> (GameObject go) where T : Component {
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A clickable object: a collider and a sprite, as NGUI's buttons have.
	/// </summary>
	static GameObject Button (GameObject parent, string name) {
		GameObject go = Child(parent, name);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UISprite>();
		return go;
	}

	/// <summary>
	/// A button whose click sends functionName to target, as a scene's UIButtonMessage does.
	/// </summary>
	static GameObject Message (GameObject parent, string name, GameObject target, string functionName) {
		GameObject go = Button(parent, name);
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return go;
	}

	static UILabel Label (GameObject parent, string name, string text) {
		UILabel label = Child(parent, name).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The input's receiver and function name are set here; in PopupCode they are the validate
	/// button and SaveCode.
	/// </summary>
	static UIInput Input (GameObject parent, string name, GameObject receiver, string functionName) {
		UIInput input = Child(parent, name).AddComponent<UIInput>();
		input.eventReceiver = receiver;
		input.functionName = functionName;
		return input;
	}

	/// <summary>
	/// Gives each unset public field of the script (and of the scripts it gets) a child object of
	/// the field's name, with the component that the field's type names; an array gets one.
	/// </summary>
	static void Wire (Component script) {
		for (Type t = script.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType) {
			foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
				object value = field.GetValue(script);
				Type type = field.FieldType;
				// A null array gets a one-element array; an array already there is left whole, as
				// with the four letter clips of AudioPlayer.
				if (type.IsArray && value == null && Placeable(type.GetElementType())) {
					Array array = Array.CreateInstance(type.GetElementType(), 1);
					array.SetValue(Make(script.gameObject, field.Name, type.GetElementType()), 0);
					field.SetValue(script, array);
				} else if ((value == null || (value is UnityEngine.Object && (UnityEngine.Object)value == null)) && Placeable(type)) {
					field.SetValue(script, Make(script.gameObject, field.Name, type));
				}
			}
		}
	}

	/// <summary>
	/// The kinds of value Make can build; fields of other types, such as strings or numbers, are
	/// skipped.
	/// </summary>
	static bool Placeable (Type type) {
		return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(AudioClip);
	}

	/// <summary>
	/// Textures become blank 1x1 images and clips empty ones, both named after the field; anything
	/// else becomes a child object of that name under the script's object.
	/// </summary>
	static object Make (GameObject parent, string name, Type type) {
		if (type == typeof(Texture2D) || type == typeof(Texture)) {
			Texture2D blank = new Texture2D(1, 1);
			blank.name = name;
			return blank;
		}
		if (type == typeof(AudioClip)) {
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}
		GameObject go = Child(parent, name);
		if (type == typeof(GameObject)) {
			return go;
		}
		if (type == typeof(Renderer)) {
			type = typeof(MeshRenderer);
		}
		// The type is only known at run time, so AddComponent<T> is closed over it by reflection;
		// the new component is wired in turn, so its own unset fields get children too.
		MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type);
		Component component = (Component)add.Invoke(go, null);
		Wire(component);
		return component;
	}

	#endregion

	#region Shared popups
	/// <summary>
	/// A screen is a one-element array, the form in which the HUDs' screen fields are assigned.
	/// </summary>
	static GameObject[] Screen (GameObject parent, string name) {
		return new GameObject[] { Child(parent, name) };
	}

	/// <summary>
	/// An error or info popup: its first object fills the message and sets the OK button.
	/// </summary>
	static GameObject[] Popup (GameObject parent, string name) {
		GameObject popup = Child(parent, name);
		RemplirPopupError filler = Add<RemplirPopupError>(popup);
		filler.ButtonOK = Add<ButtonOKPopupError>(Button(popup, "ButtonOK"));
		Wire(filler);
		return new GameObject[] { popup };
	}

	/// <summary>
	/// The input comes back through out so each HUD can keep it in its own field.
	/// </summary>
	static GameObject[] PopupCode (GameObject parent, out UIInput input) {
		GameObject popup = Child(parent, "PopupCode");
		Label(popup, "LabelCode", "Saisissez votre code bonus");
		GameObject valider = Button(popup, "ButtonValiderCode");
		ButtonValiderCodePopup script = Add<ButtonValiderCodePopup>(valider);
		script.LabelErrorCode = Label(popup, "LabelErrorCode", "Veuillez saisir un code");
		input = Input(popup, "InputCode", valider, "SaveCode");
		Add<ButtonCancelCodePopup>(Button(popup, "ButtonAnnulerCode"));
		return new GameObject[] { popup };
	}

	/// <summary>
	/// Three bands, each with an accept and a reject button set before Wire so they are kept; the
	/// band index ends every button name because Host clicks the first object found with a name, so
	/// ButtonAccepter1 reaches the second band.
	/// </summary>
	static GameObject[] PopupHelp (GameObject parent) {
		GameObject popup = Child(parent, "PopupHelp");
		RemplirPopupHelp filler = Add<RemplirPopupHelp>(popup);
		filler.ListBandHelp = new RemplirBandHelpFriend[3];
		for (int i = 0; i < filler.ListBandHelp.Length; i++) {
			GameObject band = Child(popup, "BandHelp" + i);
			filler.ListBandHelp[i] = Add<RemplirBandHelpFriend>(band);
			filler.ListBandHelp[i].ButtonAccepter = Button(band, "ButtonAccepter" + i);
			Add<ButtonAcceptRejectHelp>(filler.ListBandHelp[i].ButtonAccepter).isAccept = true;
			filler.ListBandHelp[i].ButtonRejeter = Button(band, "ButtonRejeter" + i);
			Add<ButtonAcceptRejectHelp>(filler.ListBandHelp[i].ButtonRejeter).isAccept = false;
			Wire(filler.ListBandHelp[i]);
		}
		Message(popup, "ButtonDemanderVies", popup, "DemanderVieAmis");
		return new GameObject[] { popup };
	}

	/// <summary>
	/// The message count starts at "0" in a one-label array.
	/// </summary>
	static ButtonOpenHelpPopup MessageButton (GameObject parent) {
		GameObject button = Button(parent, "ButtonMessage");
		ButtonOpenHelpPopup script = Add<ButtonOpenHelpPopup>(button);
		script.LabelNbrMessage = new UILabel[] { Label(button, "LabelNbrMessage", "0") };
		return script;
	}

	/// <summary>
	/// Only a clickable bonus gets a collider; the other has just a sprite, so Host cannot find or
	/// click it. Each keeps its count in a child label named Label.
	/// </summary>
	static ButtonBonus BonusButton (GameObject parent, string name, BonusType type, bool clickable) {
		GameObject go = clickable ? Button(parent, name) : Child(parent, name);
		ButtonBonus button = Add<ButtonBonus>(go);
		button.typeBonus = type;
		if (!clickable) {
			Add<UISprite>(go);
		}
		button.bonusValue = Label(go, "Label", "0");
		return button;
	}

	/// <summary>
	/// The four buttons follow the first four BonusType values in order.
	/// </summary>
	static ButtonBonus[] BonusBar (GameObject parent, bool clickable) {
		GameObject bar = Child(parent, "Bonus");
		return new ButtonBonus[] {
			BonusButton(bar, "BonusTimer30", BonusType.timer30, clickable),
			BonusButton(bar, "BonusTimer60", BonusType.timer60, clickable),
			BonusButton(bar, "BonusScore", BonusType.score, clickable),
			BonusButton(bar, "BonusFury", BonusType.furyMode, clickable)
		};
	}
	#endregion

	/// <summary>
	/// The objects that live through every scene (each copy made by a later load destroys itself)
	/// and the menu with every screen that HudControllerScene names.
	/// </summary>
	static void BuildMenu () {
		// Collects the roots that are activated together once everything is set.
		List<GameObject> roots = new List<GameObject>();
		Persistent<AllGameController>(roots);
		Persistent<UserManager>(roots);
		Persistent<ConnectionController>(roots);
		Persistent<MissionsController>(roots);
		Persistent<FacebookController>(roots);
		Persistent<DebugController>(roots);
		GameObject music = Root("AudioSourceMusic", "AudioSourceMusic");
		Add<AudioSource>(music).volume = 0.155f;
		Wire(Add<KeepOnLoad>(music));
		GameObject fx = Child(music, "AudioSourceFX");
		// This tag is how the sound slider finds its receiver after activation.
		fx.tag = "AudioSourceFX";
		Add<AudioSource>(fx);
		AudioPlayer player = Add<AudioPlayer>(fx);
		// The four letter clips are made before Wire, which leaves an existing array alone and
		// fills the player's other clips.
		player.LetterSounds = new AudioClip[4];
		for (int i = 0; i < 4; i++) {
			player.LetterSounds[i] = new AudioClip();
		}
		Wire(player);
		// Kept so it can receive the slider that the play screen creates below.
		SoundManager sound = Add<SoundManager>(fx);
		Add<AudioSource>(Child(fx, "TicTac"));
		roots.Add(music);

		GameObject hud = Root("HudControllerScene");
		HudControllerScene menu = Add<HudControllerScene>(hud);
		roots.Add(hud);

		menu.LoadingScreen = Screen(hud, "LoadingScreen");
		Label(menu.LoadingScreen[0], "LabelChargement", "Chargement...");
		menu.FBLogin = Screen(hud, "FBLogin");
		Add<MoveLogo>(Child(menu.FBLogin[0], "LogoFacebook"));
		menu.ButtonFacebookConnect = Button(menu.FBLogin[0], "ButtonFacebookConnect");
		Add<ButtonFBConnect>(menu.ButtonFacebookConnect);
		Label(menu.ButtonFacebookConnect, "Label", "Connexion avec Facebook");
		// The Facebook login screen starts hidden; FacebookController shows it when Facebook
		// reports no login after init.
		menu.FBLogin[0].SetActive(false);
		menu.PopupUpdateObject = Child(hud, "PopupUpdate");
		Label(menu.PopupUpdateObject, "LabelUpdate", "Une nouvelle version du jeu est disponible, veuillez la mettre à jour.");
		menu.LogoBogaLogin = Child(hud, "LogoBogaLogin");

		menu.PlayScreen = Screen(hud, "PlayScreen");
		GameObject play = menu.PlayScreen[0];
		menu.ContainerProfile = Add<RemplirInfoPlayer>(Child(play, "ContainerProfile"));
		Wire(menu.ContainerProfile);
		Add<ButtonJouer>(Button(play, "ButtonJouer"));
		Add<ButtonOpenPopupCode>(Button(play, "ButtonCode"));
		Add<ButtonOpenPyramid>(Button(play, "ButtonPyramide"));
		menu.buttonMessage = MessageButton(play);
		// The menu's bonus bar only shows counts and cannot be clicked.
		menu.buttonBonusList = BonusBar(play, false);
		UISlider slider = Add<UISlider>(Child(play, "SliderSound"));
		// Only the function name is set here; the receiver is looked up by tag after activation.
		slider.functionName = "ChangeValueSound";
		sound.sliderSound = slider;

		menu.LoginScreen = Screen(hud, "LoginScreen");
		menu.ContainerFormulaire = Child(menu.LoginScreen[0], "ContainerFormulaire");
		RemplirFormulaire form = Add<RemplirFormulaire>(menu.ContainerFormulaire);
		Wire(form);
		// Each field sends its text to the form under its own function name, such as SaveEmail for
		// InputEmail.
		Input(menu.ContainerFormulaire, "InputNom", menu.ContainerFormulaire, "SaveName");
		Input(menu.ContainerFormulaire, "InputPrenom", menu.ContainerFormulaire, "SaveFirstName");
		Input(menu.ContainerFormulaire, "InputEmail", menu.ContainerFormulaire, "SaveEmail");
		Input(menu.ContainerFormulaire, "InputCIN", menu.ContainerFormulaire, "SaveCIN");
		Input(menu.ContainerFormulaire, "InputTel", menu.ContainerFormulaire, "SaveNTel");
		Input(menu.ContainerFormulaire, "InputAge", menu.ContainerFormulaire, "SaveAge");
		Message(menu.ContainerFormulaire, "CheckReglement", menu.ContainerFormulaire, "ValidReglement");
		// The submit button gets the form script directly.
		Add<ButtonLoginFormulaire>(Button(menu.ContainerFormulaire, "ButtonValiderFormulaire")).formulaireScript = form;

		menu.ContainerLeaderboard = Child(hud, "ContainerLeaderboard");
		RemplirLeaderBoard board = Add<RemplirLeaderBoard>(menu.ContainerLeaderboard);
		// Five bands, Band1 to Band5.
		board.ListLeaderboardBand = new RemplirLeaderBoardBand[5];
		for (int i = 0; i < board.ListLeaderboardBand.Length; i++) {
			board.ListLeaderboardBand[i] = Add<RemplirLeaderBoardBand>(Child(menu.ContainerLeaderboard, "Band" + (i + 1)));
			Wire(board.ListLeaderboardBand[i]);
		}
		board.ButtonLeaderboardGeneral = Button(menu.ContainerLeaderboard, "ButtonGeneral");
		board.ButtonLeaderBoardWeekly = Button(menu.ContainerLeaderboard, "ButtonHebdomadaire");
		board.ButtonLeaderBoardFriend = Button(menu.ContainerLeaderboard, "ButtonAmis");
		// The general button leaves both flags off; the weekly and friends buttons each set one,
		// and all three point to the same board.
		Add<ActivateLeaderBoard>(board.ButtonLeaderboardGeneral).conbtainerLeaderBoard = board;
		Add<ActivateLeaderBoard>(board.ButtonLeaderBoardWeekly).Weekly = true;
		board.ButtonLeaderBoardWeekly.GetComponent<ActivateLeaderBoard>().conbtainerLeaderBoard = board;
		Add<ActivateLeaderBoard>(board.ButtonLeaderBoardFriend).Friends = true;
		board.ButtonLeaderBoardFriend.GetComponent<ActivateLeaderBoard>().conbtainerLeaderBoard = board;
		// Wired after the three buttons are set, so only the remaining fields get children.
		Wire(board);

		menu.PopupCode = PopupCode(hud, out menu.inputcode);
		menu.PopupHelp = PopupHelp(hud);
		menu.PyramideScreen = Screen(hud, "PyramideScreen");
		RemplirPyramidScreen pyramid = Add<RemplirPyramidScreen>(menu.PyramideScreen[0]);
		pyramid.ListBouchon = new RemplirBouchonCode[12];
		// Twelve caps; Wire runs before the sprite names are set because the BouchonSprite and
		// BouchonInvrese objects are not set above, so Wire creates them.
		for (int i = 0; i < pyramid.ListBouchon.Length; i++) {
			pyramid.ListBouchon[i] = Add<RemplirBouchonCode>(Child(menu.PyramideScreen[0], "Bouchon" + (i + 1)));
			Wire(pyramid.ListBouchon[i]);
			pyramid.ListBouchon[i].BouchonSprite.AddComponent<UISprite>().spriteName = "bouchon_ferme";
			pyramid.ListBouchon[i].BouchonInvrese.AddComponent<UISprite>().spriteName = "bouchon_ouvert";
		}
		Add<ButtonRetourFromJauge>(Button(menu.PyramideScreen[0], "ButtonRetour"));
		menu.PopupError = Popup(hud, "PopupError");
		// The like button sits in the error popup and sends AffichePopupLikePage to the menu root.
		menu.ButtonLikePage = Message(menu.PopupError[0], "ButtonLikePage", hud, "AffichePopupLikePage");
		menu.PopupInfo = Popup(hud, "PopupInfo");
		menu.PopupLikePage = Child(hud, "PopupLikePage");
		Label(menu.PopupLikePage, "LabelLike", "Aimez notre page Facebook et gagnez toutes vos vies !");
		Add<ClosePopupLike>(Button(menu.PopupLikePage, "ButtonFermerLike"));
		menu.PopupLikePage.SetActive(false);
		menu.LikePageHintContainer = Child(hud, "LikePageHintContainer");
		Add<UIWidget>(menu.LikePageHintContainer);
		menu.LikePageHint = Child(menu.LikePageHintContainer, "LikePageHint");
		Label(menu.LikePageHint, "LabelHint", "+5 vies");
		menu.LikePageHint.SetActive(false);
		// Wired last, so every field assigned above is kept and only the rest get placeholder
		// children.
		Wire(menu);

		// FindGameObjectWithTag finds active objects only, so the slider's receiver is looked up
		// after this loop.
		foreach (GameObject root in roots) {
			root.SetActive(true);
		}
		// The slider reaches the sound settings that live through the scenes.
		slider.eventReceiver = GameObject.FindGameObjectWithTag("AudioSourceFX");
	}

	/// <summary>
	/// A mission: the GameController object, the two boards (hidden until the intro shows the
	/// first) and HUDControllerGame with every field; the theme's sprites come from the scene name.
	/// </summary>
	static void BuildGame () {
		List<GameObject> roots = new List<GameObject>();
		// The controller root also carries WinningConditions, which Host's show reads for score,
		// time and moves.
		GameObject controller = Root("GameController", "GameController");
		GameController gc = Add<GameController>(controller);
		Add<WinningConditions>(controller);
		roots.Add(controller);
		// Neither board is added to roots, so both stay inactive after the final loop and their
		// GameManager does not wake yet.
		gc.panelGame = Root("panelGame");
		Add<GameManager>(gc.panelGame);
		gc.panelGameFury = Root("panelGameFury");
		Add<GameManager>(gc.panelGameFury);

		GameObject root = Root("HUDControllerGame");
		HUDControllerGame hud = Add<HUDControllerGame>(root);
		roots.Add(root);
		// The HUD's game board is the normal one, not the fury one.
		hud.GameBoard = gc.panelGame;
		hud.ButtonMenuPrincipal = Message(root, "ButtonMenuPrincipal", root, "AfficheMessageBackToMenu");
		Add<ButtonPause>(Button(root, "ButtonPause")).isPauseButton = true;
		Add<ButtonOpenPopupCode>(Button(root, "ButtonCode"));
		hud.MessageButtonPlayScene = MessageButton(root);
		// The game's bar is clickable; the continue button is appended later, so the list ends
		// with five buttons in BonusType order.
		List<ButtonBonus> bonuses = new List<ButtonBonus>(BonusBar(root, true));

		hud.DescriptionPanel = Child(root, "DescriptionPanel");
		hud.descriptionMissionScript = Add<RemplirDescriptionsMission>(hud.DescriptionPanel);
		// Three objective labels, set before Wire so it keeps them.
		hud.descriptionMissionScript.LabelsObjectif = new UILabel[3];
		for (int i = 0; i < 3; i++) {
			hud.descriptionMissionScript.LabelsObjectif[i] = Label(hud.DescriptionPanel, "LabelObjectif" + (i + 1), "");
		}
		Wire(hud.descriptionMissionScript);
		Message(hud.DescriptionPanel, "ButtonCommencer", root, "StartPlay");

		RemplirMissionPanel panel = Add<RemplirMissionPanel>(Child(root, "MissionPanel"));
		hud.MissionPanelScript = panel;
		// One flag per band, true for horizontal: "2H1V" gets three bands, Mission2H1V_1 and _2
		// horizontal and _3 vertical, while "H" gets a single one.
		panel.MissionPanel3H = Bands(panel, "3H", true, true, true);
		panel.MissionPanel3V = Bands(panel, "3V", false, false, false);
		panel.MissionPanel2H1V = Bands(panel, "2H1V", true, true, false);
		panel.MissionPanel1H2V = Bands(panel, "1H2V", true, false, false);
		panel.MissionPanel2H = Bands(panel, "2H", true, true);
		panel.MissionPanel2V = Bands(panel, "2V", false, false);
		panel.MissionPanel1H1V = Bands(panel, "1H1V", true, false);
		panel.MissionPanelH = Bands(panel, "H", true);
		panel.MissionPanelV = Bands(panel, "V", false);

		GameObject over = Child(root, "GameOverPopup");
		hud.GameOverPopup = new GameObject[] { over };
		AffichePopupGameOver popup = Add<AffichePopupGameOver>(over);
		popup.SpritePopup = Add<UISprite>(Child(over, "SpritePopup"));
		popup.ContainerWin = Child(over, "ContainerWin");
		popup.MessageWinScore = Label(popup.ContainerWin, "MessageWinScore", "");
		popup.MessageWinScoreGeneral = Label(popup.ContainerWin, "MessageWinScoreGeneral", "");
		popup.ButtonShare = Button(popup.ContainerWin, "ButtonShare");
		Add<ButtonShareFacebook>(popup.ButtonShare);
		Add<ButtonNextMission>(Button(popup.ContainerWin, "ButtonMissionSuivante"));
		popup.ContainerLose = Child(over, "ContainerLose");
		popup.MessageLose = Label(popup.ContainerLose, "MessageLose", "");
		// The continue button sits in the lose container and joins the HUD's bonus list.
		ButtonBonus continuer = BonusButton(popup.ContainerLose, "ButtonContinuer", BonusType.continueButton, true);
		continuer.ButtonContinueGameOver = true;
		popup.buttonBonusContinue = continuer.gameObject;
		bonuses.Add(continuer);
		popup.ContainerCheat = Child(over, "ContainerCheat");
		Label(popup.ContainerCheat, "MessageCheat", "Triche détectée : votre score n'a pas été pris en compte.");
		Add<ButtonReplay>(Button(over, "ButtonRejouer"));
		// Built only after the continue button is appended.
		hud.buttonBonusList = bonuses.ToArray();

		hud.PopupCode = PopupCode(root, out hud.inputCode);
		hud.PopupPause = Screen(root, "PopupPause");
		Label(hud.PopupPause[0], "LabelPause", "Pause");
		Add<ButtonPause>(Button(hud.PopupPause[0], "ButtonReprendre"));
		hud.PopupHelp = PopupHelp(root);
		hud.PopupError = Popup(root, "PopupError");
		hud.PopupInfo = Popup(root, "PopupInfo");
		hud.PanelPopupBackToMenu = Screen(root, "PanelPopupBackToMenu");
		Label(hud.PanelPopupBackToMenu[0], "LabelRetour", "Voulez-vous vraiment quitter la mission ?");
		Add<ButtonBackToMenu>(Button(hud.PanelPopupBackToMenu[0], "ButtonOui"));
		Message(hud.PanelPopupBackToMenu[0], "ButtonNon", root, "DesactiveMessageBackToMenu");
		// Four letter sprites, lettre_1 to lettre_4.
		hud.SpriteJalmenoLetter = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			hud.SpriteJalmenoLetter[i] = Child(root, "Lettre" + (i + 1));
			Add<UISprite>(hud.SpriteJalmenoLetter[i]).spriteName = "lettre_" + (i + 1);
		}
		hud.AnimationWaterfall = new GameObject[] { Child(root, "Cascade1"), Child(root, "Cascade2") };
		hud.JalmenoModeMessage = Child(root, "JalmenoModeMessage");
		hud.tweenSpriteScript = Add<TweenJalmenoModeSprite>(hud.JalmenoModeMessage);
		hud.labelLife = Label(root, "labelLife", "");
		hud.labelMission = Label(root, "labelMission", "");
		hud.PlayerName = Label(root, "PlayerName", "");
		// GameSceneJalmenoLime gives canette_lime; any other scene name, GameSceneJalmenoCidre
		// among them, gives canette_cidre.
		string theme = Application.loadedLevelName == "GameSceneJalmenoLime" ? "lime" : "cidre";
		hud.spriteCanette = Child(root, "spriteCanette");
		Add<UISprite>(hud.spriteCanette).spriteName = "canette_" + theme;
		// Wire must come before the hiding below: PanelNoMoreMoves, spriteCanetteFuryMode and
		// BrisDeGlace are not set above, so Wire creates them.
		Wire(hud);
		// What the scene holds hidden until the game shows it.
		GameObject[] hidden = { hud.PopupHelp[0], hud.PopupError[0], hud.PopupInfo[0], hud.PanelPopupBackToMenu[0], hud.PanelNoMoreMoves, hud.AnimationWaterfall[0], hud.AnimationWaterfall[1], hud.spriteCanetteFuryMode, hud.BrisDeGlace };
		foreach (GameObject go in hidden) {
			go.SetActive(false);
		}

		// Only the controller and HUD roots wake here.
		foreach (GameObject go in roots) {
			go.SetActive(true);
		}
	}

	/// <summary>
	/// The band count is the number of flags given; each band gets a Count label and three sprites,
	/// Sprite1 to Sprite3.
	/// </summary>
	static GameObject[] Bands (RemplirMissionPanel panel, string layout, params bool[] horizontal) {
		GameObject[] bands = new GameObject[horizontal.Length];
		for (int i = 0; i < bands.Length; i++) {
			bands[i] = Child(panel, "Mission" + layout + "_" + (i + 1));
			RemplirMissionBand band = Add<RemplirMissionBand>(bands[i]);
			band.isHorizental = horizontal[i];
			band.countLabel = Label(bands[i], "Count", "");
			band.spritesMission = new UISprite[3];
			for (int j = 0; j < 3; j++) {
				band.spritesMission[j] = Add<UISprite>(Child(bands[i], "Sprite" + (j + 1)));
			}
		}
		return bands;
	}
}
