/*
 * Drives the in-game HUD: it opens and closes the pause, code, help, error, info, back-to-menu and
 * end-of-level popups and the loading screen, and it plays the intro and special-mode animations.
 * Start subscribes six handlers to AllGameController events, which OnDestroy removes again, reads
 * the player from the UserManager and starts the intro, in which the can tilts, the water rises
 * and the board appears. Each popup opener calls FireEventDesactive(true) and first closes some
 * competing popups, and the closers fire false. The special-mode sequence is a chain of iTween
 * callbacks and coroutines gated by CanJalmenoMode, which closing the end-of-level popup sets and
 * DesactiveFuryModeAnimation clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class HUDControllerGame : MonoBehaviour {

	/// <summary>
	/// Static reference set in Awake so other scripts can reach the HUD; if several instances
	/// exist, the one whose Awake ran last wins.
	/// </summary>
	public static HUDControllerGame instance;

	//la classe du panel de mission
	public RemplirMissionPanel MissionPanelScript;

	//Popup quand fini partie
	public GameObject[] GameOverPopup;
	
	//panel pour rentrer code
	public GameObject[] PopupCode;

	//popup pause
	public GameObject[] PopupPause;

	//popup Error
	public GameObject[] PopupError;

	//popupInfo
	public GameObject[] PopupInfo;

	//LoadingScreen
	public GameObject[] LoadingScreen;

	//Popup Help
	public GameObject[] PopupHelp;

	//Label nbr Vie
	public UILabel labelLife;

	//Label Mission
	public UILabel labelMission;

	//le nom du joueur
	public UILabel PlayerName;

	//le button dans la minilist en haut a droite
	public ButtonOpenHelpPopup MessageButtonPlayScene;

	//Le sprite du message de Jalmeno Mode
	public GameObject JalmenoModeMessage;

	//Les sprite JALMENO du panel d'animation de jalmeno Mode
	public GameObject[] SpriteJalmenoLetter;

	//Camera BG
	public GameObject cameraBG;

	//Camera Loading
	public GameObject cameraLoading;

	//Camera HUD
	public GameObject cameraHUD;

	//Corps de la photo de profil
	public MeshRenderer textureProfilePic;

	//le button Menu principal
	public GameObject ButtonMenuPrincipal;

	//la classe du managerDeMissions
	private MissionsController mc;

	//la classe du manager de user
	private UserManager userMan;
	
	//permet de savoir si l'on est en mode furyMode
	private bool isLimeJalmeno;

	//script de rotation du background
	public RotateBG RotateBgScript;

	//permet de trouver le champ de text dans l'input
	public UIInput inputCode;

	//Les boutons de gain
	public ButtonBonus[] buttonBonusList;

	//les popup du message avant de quitter le jeu
	public GameObject[] PanelPopupBackToMenu;

	/* Les noeuds d'annimation :D */
	public GameObject spriteCanette;
	public GameObject SpriteWater;
	public Camera CameraGame;
	public GameObject GameBoard;
	public GameObject DescriptionPanel;
	public RemplirDescriptionsMission descriptionMissionScript;
	public GameObject[] AnimationWaterfall;
	public GameObject spriteCanetteFuryMode;
	public GameObject BrisDeGlace;
	private bool CanJalmenoMode;
	public TweenJalmenoModeSprite tweenSpriteScript;
	/* Fin des noeuds  */

	//Panel No more Moves
	public GameObject PanelNoMoreMoves;

	//LabelTimerBonus
	public GameObject LabelTimerBonus;
	public GameObject ScoreBonusTweek;

	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		// Removes exactly the six handlers Start added. Delegates compare by target and method, so
		// a newly built delegate still matches. Without this, the events would keep referencing
		// this destroyed component.
		AllGameController.instance.DesactiveLoadingScene -= new  AllGameController.EventActivateLoadingScene(DesactiveLoadingScene);
		AllGameController.instance.ActivateLoadingScene -= new  AllGameController.EventActivateLoadingScene(ActivateLoadingScene);
		
		AllGameController.instance.PopupErrorEvent -= new  AllGameController.EventError(ActivatePopupError);
		AllGameController.instance.PopupInfoEvent -= new  AllGameController.EventInfo(ActivatePopupInfo);
		AllGameController.instance.PopupErrorEventDesactive -= new  AllGameController.EventDesactivePopup(DesactivePopupError);
		AllGameController.instance.PopupInfoEventDesactive -= new  AllGameController.EventDesactivePopup(DesactivePopupInfo);
	}
	
	private IEnumerator FillPic(string url)
	{
		// Downloads the profile picture from the given URL. If the request reports an error, the
		// current texture is left unchanged.
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null) 
		{
			textureProfilePic.material.mainTexture = www.texture;
		}
	}
	
	//Au Start des popups de fin de niveau
	void Start () {
		// Subscribes in Start rather than Awake, which requires AllGameController.instance to be
		// assigned by this point.
		AllGameController.instance.DesactiveLoadingScene += new  AllGameController.EventActivateLoadingScene(DesactiveLoadingScene);
		AllGameController.instance.ActivateLoadingScene += new  AllGameController.EventActivateLoadingScene(ActivateLoadingScene);
		
		AllGameController.instance.PopupErrorEvent += new  AllGameController.EventError(ActivatePopupError);
		AllGameController.instance.PopupInfoEvent += new  AllGameController.EventInfo(ActivatePopupInfo);
		AllGameController.instance.PopupErrorEventDesactive += new  AllGameController.EventDesactivePopup(DesactivePopupError);
		AllGameController.instance.PopupInfoEventDesactive += new  AllGameController.EventDesactivePopup(DesactivePopupInfo);
		
		// Found by tag; if the object is missing, the reads from userMan below throw.
		userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();

		LabelTimerBonus.SetActive(false);
		ScoreBonusTweek.SetActive(false);

		spriteCanetteFuryMode.SetActive(false);
		BrisDeGlace.SetActive(false);

		MessageButtonPlayScene.SetButton();

		// Besides hiding the popup, this re-arms CanJalmenoMode and enables the menu button
		// collider; the collider is disabled again a few lines below until StartPlay.
		DesactivePopupGameOver();
		// Also unpauses the GameController and clears the code input.
		DesactiveCodePopup();

		// Displays one more than the stored count; for example, nbrLife 2 shows "3".
		labelLife.text = (userMan.Player.Life.nbrLife+1).ToString();
		// No separator is inserted, so level id 7 gives "Mission7".
		labelMission.text = "Mission" + userMan.Player.NextLevel.id.ToString();
		DesactivePopupPause();
		SetBonus(userMan.Player.Bonuses);
		InitLettersJalmeno();
		// Hides the loading screen after a one-second delay, through a coroutine.
		DesactiveLoadingScene();
		// Runs before mc is assigned below; AnimationStart looks up the MissionsController itself
		// when mc is still null.
		AnimationStart();
		// Keeps the main-menu button unclickable during the intro; StartPlay enables it.
		ButtonMenuPrincipal.collider.enabled = false;
		mc = GameObject.FindGameObjectWithTag("MissionsController").GetComponent<MissionsController>();
		// Copied once here and later passed to the mission panel and the end-of-level popup.
		isLimeJalmeno = mc.isLimeJalmeno;
		MissionPanelScript.InitMissionPanel();

		PlayerName.text = userMan.Player.Name;

		// Zero scale keeps the message invisible until WaitBeforeEnd grows it to full size.
		JalmenoModeMessage.transform.localScale = Vector3.zero;
		
		// The download is skipped when the player has no picture URL.
		if(userMan.Player.Picture != null){
			 StartCoroutine(FillPic(userMan.Player.Picture));
		}
	}

	#region Help
	public void ActivePopupHelp () {
		// Blocks input and pauses the game before showing the help popup.
		AllGameController.instance.FireEventDesactive (true);
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().ActivatePause();

		for (int i=0; i<PopupHelp.Length; i++){
			PopupHelp[i].SetActive(true);	
		}
		
		// Looked up lazily because this can be called before Start has assigned userMan.
		if(userMan == null){
			userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
		}

        // Only the first popup object carries the RemplirPopupHelp component that fills the
        // request list.
        PopupHelp[0].GetComponent<RemplirPopupHelp>().RemplirPopup(userMan.listRequests);
	}

	public void DesactivePopupHelp () {
		AllGameController.instance.FireEventDesactive (false);
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().DesactivePause();
		// Updates the minilist button as the help popup closes, after input and the game have been
		// resumed.
		MessageButtonPlayScene.ChangeButton();

		for (int i=0; i<PopupHelp.Length; i++){
			PopupHelp[i].SetActive(false);	
		}
	}
	#endregion

	#region Code
	public void CodeAccepted(){
		// Refreshes the bonus buttons from the player's current bonus list.
		SetBonus(userMan.Player.Bonuses);
	}
	#endregion

	#region Popup error
	/// <summary>
	/// Closes the pause, code, loading and end-of-level popups first. Those closers fire
	/// FireEventDesactive(false), so the true call must come after them to leave input blocked
	/// while the error is shown.
	/// </summary>
	private void ActivatePopupError(TypePopupError typeError,JSONNode responseJson = null)
	{
		DesactivePopupPause();
		DesactiveCodePopup();
		DesactiveLoadingScene();
		DesactivePopupGameOver();
		AllGameController.instance.FireEventDesactive(true);
		for (int i=0; i<PopupError.Length; i++){
			PopupError[i].SetActive(true);	
		}

		// responseJson defaults to null and is passed on unchanged to the filler on the first
		// popup object.
		PopupError[0].GetComponent<RemplirPopupError>().RemplirErrorPopup(typeError,responseJson);

	}

	public void DesactivePopupError () {
		AllGameController.instance.FireEventDesactive (false);
		for (int i=0; i<PopupError.Length; i++){
			PopupError[i].SetActive(false);	
		}
	}
	#endregion

	#region Popup Info
	/// <summary>
	/// Unlike the error popup, this leaves the loading screen and the end-of-level popup as they
	/// are.
	/// </summary>
	private void ActivatePopupInfo(TypePopupInfo typeInfo, JSONNode responseJson = null){

		DesactivePopupPause();
		DesactiveCodePopup();
		AllGameController.instance.FireEventDesactive(true);
		for (int i=0; i<PopupInfo.Length; i++){
			PopupInfo[i].SetActive(true);	
		}
		
		// The info text is filled through the same RemplirPopupError component that the error
		// popup uses.
		PopupInfo[0].GetComponent<RemplirPopupError>().RemplirPopupInfo(typeInfo, responseJson);

	}

	public void DesactivePopupInfo () {
		AllGameController.instance.FireEventDesactive (false);
		for (int i=0; i<PopupInfo.Length; i++){
			PopupInfo[i].SetActive(false);	
		}
	}
	#endregion

	public void setUPVisualMissionsRemaining(List<LevelConfig> missions){

		MissionPanelScript.Remplir(missions,isLimeJalmeno);

	}
	
	public void DesactiveFuryModeMessage(){
		
		// Ends the music's special mode, stops the faster background rotation and shrinks the mode
		// message to zero over 0.5 seconds.
		GameObject.FindGameObjectWithTag("AudioSourceMusic").GetComponent<KeepOnLoad>().JalmenoModeEnd();
		RotateBgScript.StopRotateMore();
		iTween.ScaleTo(JalmenoModeMessage,iTween.Hash("scale",Vector3.zero,"time",0.5f,"easetype",iTween.EaseType.linear));

	}
	
	public void UpdateVisualMission(LevelConfig mission, int index){
		MissionPanelScript.UpdateMission(mission,isLimeJalmeno,index);
	}
	
	#region PopupGagne
	/// <summary>
	/// Clears every other overlay first. DesactivePopupGameOver sets CanJalmenoMode true and
	/// DesactiveFuryModeAnimation then clears it, so this order leaves special mode disarmed while
	/// the result is shown.
	/// </summary>
	public void AfficherPopupGameOver(bool win, bool cheat, long score, long scoreGeneral, int idLevel){

		DesactivePopupPause();
		DesactiveFuryModeMessage();
		DesactiveCodePopup();
		DesactivePopupGameOver();
		DesactiveFuryModeAnimation();
		DesactiveMessageBackToMenu();
		// Both closers above re-enable the menu button, so it is disabled again here.
		ButtonMenuPrincipal.collider.enabled = false;
		AllGameController.instance.FireEventDesactive(true);
		for (int i=0; i<GameOverPopup.Length; i++){
			// Starts each popup at zero scale and then tweens its local scale to one over 2
			// seconds with a bouncing ease.
			GameOverPopup[i].transform.localScale = Vector3.zero;
			GameOverPopup[i].SetActive(true);
			iTween.ScaleTo(GameOverPopup[i],iTween.Hash("scale",Vector3.one,"time",2,"easetype",iTween.EaseType.easeInOutBounce, "islocal", true));	

		}
		
		// The first popup object fills in the result, the scores, the level id and the
		// special-mode flag.
		GameOverPopup[0].GetComponent<AffichePopupGameOver>().RemplirPopup(win, cheat, score, scoreGeneral, idLevel,isLimeJalmeno);
		
	}

	public void DesactivePopupGameOver () {
		ButtonMenuPrincipal.collider.enabled = true;
		// Closing the end-of-level popup re-arms the special mode; Start calls this, so
		// CanJalmenoMode is true from the first frame.
		CanJalmenoMode = true;
		AllGameController.instance.FireEventDesactive (false);
		for (int i=0; i<GameOverPopup.Length; i++){
			GameOverPopup[i].SetActive(false);	
		}
	}
	#endregion

	#region PopupCode
	public void ActivateCodePopup () {
		DesactivePopupGameOver();
		DesactivePopupPause();
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().ActivatePause();
		AllGameController.instance.FireEventDesactive (true);
		
		for (int i=0; i<PopupCode.Length; i++){
			PopupCode[i].SetActive(true);	
		}
	}

	public void DesactiveCodePopup () {
		// Unpauses the GameController but does not fire FireEventDesactive(false), unlike the
		// other closers.
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().DesactivePause();
		
		for (int i=0; i<PopupCode.Length; i++){
			PopupCode[i].SetActive(false);	
		}

		// Clears the entered code, so reopening the popup starts with an empty field.
		inputCode.value = string.Empty;
	}
	#endregion
	
	#region PopupPause
	public void ActivatePopupPause () {
		DesactivePopupGameOver();
		DesactiveCodePopup();
		AllGameController.instance.FireEventDesactive (true);
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().ActivatePause();
		
		for (int i=0; i<PopupPause.Length; i++){
			PopupPause[i].SetActive(true);	
		}
	}

	public void DesactivePopupPause () {
		AllGameController.instance.FireEventDesactive (false);
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().DesactivePause();
		
		for (int i=0; i<PopupPause.Length; i++){
			PopupPause[i].SetActive(false);	
		}
	}
	#endregion
	
	//met a jour les boutons de bonus
	public void SetBonus(List<Bonus> bonusList){	
		
		// For each button, takes the first bonus whose parsed type matches the button's type and
		// passes the button a new Bonus built from it; otherwise the button gets null. For
		// example, a list holding only a score bonus fills the score button and clears all the
		// others.
		for (int i=0; i<buttonBonusList.Length; i++){

			if(bonusList.Exists(o => o.fromStringToBonusType() == buttonBonusList[i].typeBonus)){
				buttonBonusList[i].setButton(new Bonus(bonusList.Find(o => o.fromStringToBonusType() == buttonBonusList[i].typeBonus)));

			}else{
				buttonBonusList[i].setButton(null);
			}
		}
	}
	
	#region BackToMenu
	public void AfficheMessageBackToMenu(){
		DesactiveCodePopup();
		AllGameController.instance.FireEventDesactive (true);
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().ActivatePause();
		
		for (int i=0; i<PanelPopupBackToMenu.Length; i++){
			PanelPopupBackToMenu[i].SetActive(true);	
		}
	}
	public void DesactiveMessageBackToMenu(){
		AllGameController.instance.FireEventDesactive (false);
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().DesactivePause();
		
		for (int i=0; i<PanelPopupBackToMenu.Length; i++){
			PanelPopupBackToMenu[i].SetActive(false);	
		}
	}
	#endregion
	
	//initialise les lettres de jalmeno
	public void InitLettersJalmeno(){
		// Hides every letter sprite; ActivateLetter then shows them one at a time by index.
		for (int i=0; i<SpriteJalmenoLetter.Length; i++){
			SpriteJalmenoLetter[i].SetActive(false);	
		}
	}
	
	//Active une lettre de jalmeno mode
	public void ActivateLetter(int index){
		// An index outside the sprite array throws.
		SpriteJalmenoLetter[index].SetActive(true);	
	}
	
	//Active l'écran de chargement
	public void ActivateLoadingScene(){
		// Swaps the background and HUD cameras for the loading camera.
		cameraBG.SetActive(false);
		cameraHUD.SetActive(false);
		cameraLoading.SetActive(true);
		for (int i=0; i<LoadingScreen.Length; i++){
			LoadingScreen[i].SetActive(true);		
		}
		
	}
	
	#region DesactiveScene
	//attend que tout soit finit pour montrer l'interface
	IEnumerator waitForSecondsBeforDesactiveLoading(){
			// The one-second wait lets the screen settle before the background and HUD cameras
			// return.
			yield return new WaitForSeconds(1.0f);
			cameraBG.SetActive(true);
			cameraHUD.SetActive(true);
			cameraLoading.SetActive(false);
		for (int i=0; i<LoadingScreen.Length; i++){
			LoadingScreen[i].SetActive(false);
		}
	}

	public void DesactiveLoadingScene(){
			// Each call starts its own coroutine, so repeated calls each restore the cameras one
			// second later.
			StartCoroutine(waitForSecondsBeforDesactiveLoading()); 
	}
	#endregion
	#region Animation
	
	private void AnimationStart () {
		// Blocks input and shows the mission description for the current level before play starts.
		AllGameController.instance.FireEventDesactive(true);
		DescriptionPanel.SetActive(true);
		
		if(mc == null){
			mc = GameObject.FindGameObjectWithTag("MissionsController").GetComponent<MissionsController>();
		}
		descriptionMissionScript.RemplirMissionsDescription(mc.CurrentLevel);
		GameObject.FindGameObjectWithTag("AudioSourceFX").GetComponent<AudioPlayer>().loadBGM();
		// In iTween, RotateBy amounts are fractions of a full turn, so -0.3 tilts the can by 108
		// degrees over 2 seconds. MoveWater is then called by name, so renaming that method breaks
		// the chain.
		iTween.RotateBy(spriteCanette,iTween.Hash ("z",-0.3f,"time",2, "oncomplete","MoveWater","oncompletetarget", gameObject));
		// Slides the description panel to local x 0 over one second.
		iTween.MoveTo(DescriptionPanel,iTween.Hash ("x", 0,"time",1f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
    }
	
	private void MoveWater(){
		completeTween();
    }
	
	private void completeTween(){
		
		StartAnimationWaterfall();
		// The game camera is off for 0.45 seconds while the board is activated and is then
		// re-enabled by the coroutine.
		CameraGame.enabled = false;
		GameBoard.SetActive(true);
		StartCoroutine(waitBeforeActivateCamera());
        
    }
	
	private IEnumerator waitBeforeActivateCamera(){
		yield return new WaitForSeconds(0.45f);
		CameraGame.enabled = true;
		// Raises the water to local y 202.64 over 4 seconds, then AnimateEnd runs by name.
		iTween.MoveTo (SpriteWater, iTween.Hash("y", 202.64f, "time", 4, "islocal", true, "oncomplete","AnimateEnd", "oncompletetarget", gameObject)); 
	}

    private void AnimateEnd()
    {
		EndAnimationWaterfall();
        SpriteWater.SetActive(false);
        // Rotating by +0.3 undoes the -0.3 tilt from AnimationStart.
        iTween.RotateBy(spriteCanette, iTween.Hash("z", 0.3f, "time", 2));
    }
	
	private void EndMissionTween(){
		
		// Called by name when StartPlay's slide-out finishes.
		DescriptionPanel.SetActive(false);
		
	}
	#endregion
	
	//Appeller Au clic de button start
	public void StartPlay(){
		// Unblocks input and slides the description panel to local x 830 over one second before
		// hiding it.
		AllGameController.instance.FireEventDesactive (false);
		ButtonMenuPrincipal.collider.enabled = true;
		iTween.MoveTo(DescriptionPanel,iTween.Hash("x",830, "islocal", true,"time",1f, "easetype", iTween.EaseType.easeInBack, "oncomplete","EndMissionTween", "oncompletetarget", gameObject));
		
		// Both utility references are used, so the game starts here only once both exist.
		if(JMFUtils.gm != null && JMFUtils.wc != null){
			JMFUtils.gm.ForceClearMode();
			JMFUtils.wc.StartGame();
		}else{
			StartCoroutine(waitBeforForceClearMode());
		}
	}
	
	/// <summary>
	/// Polls every 0.1 seconds until the game manager and the winning conditions exist, then clears
	/// and starts the game; it never stops on its own if a reference stays null.
	/// </summary>
	private IEnumerator waitBeforForceClearMode(){
		yield return new WaitForSeconds(0.1f);
		if(JMFUtils.gm != null && JMFUtils.wc != null){
			JMFUtils.gm.ForceClearMode();
			JMFUtils.wc.StartGame();
		}else{
			StartCoroutine(waitBeforForceClearMode());
		}
	}
	
	private void StartAnimationWaterfall(){
		
		for (int i=0; i<AnimationWaterfall.Length; i++){
			AnimationWaterfall[i].SetActive(true);		
		}
	}
	
	private void EndAnimationWaterfall(){
		for (int i=0; i<AnimationWaterfall.Length; i++){
			AnimationWaterfall[i].SetActive(false);		
		}
	}
	
	/// <summary>
	/// Every later step of this sequence checks CanJalmenoMode again, so clearing it in
	/// DesactiveFuryModeAnimation stops the chain at whichever delay or tween it has reached.
	/// </summary>
	public void StartAnimationFuryMode(){
		// The menu button is disabled before the CanJalmenoMode check, so it is disabled even when
		// the sequence does not run.
		ButtonMenuPrincipal.collider.enabled = false;
		if(CanJalmenoMode){
            GameObject.FindGameObjectWithTag("AudioSourceFX").GetComponent<AudioPlayer>().playSound(PlayFx.BOGAMODE);
			// The music is muted for the animation; WaitBeforeEnd and DesactiveFuryModeAnimation
			// unmute it.
			GameObject.FindGameObjectWithTag("AudioSourceMusic").audio.mute = true;
			BrisDeGlace.SetActive(false);
			spriteCanetteFuryMode.SetActive(true);
			spriteCanetteFuryMode.transform.localScale = Vector3.zero;
			AllGameController.instance.FireEventDesactive (true);
			GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().ActivatePause();
			RotateBgScript.RotateMore();
			// Grows the can to 0.6 scale using a speed rather than a duration, then calls
			// FirstStepEndFuryMode.
			iTween.ScaleTo(spriteCanetteFuryMode, iTween.Hash ("scale",new Vector3(0.6f,0.6f,1f), "speed",0.6f, "easetype", iTween.EaseType.easeInOutElastic, "oncomplete","FirstStepEndFuryMode", "oncompletetarget", gameObject)); 
			
		}
	}
	
	private void FirstStepEndFuryMode(){
		if(CanJalmenoMode){
			// Waits 1.2 seconds in the coroutine and then grows the can to 1.2 scale over 0.5
			// seconds, which leads to EndAnimationFuryMode.
			StartCoroutine(SecondAnimationFuryMode());
            GameObject.FindGameObjectWithTag("AudioSourceFX").GetComponent<AudioPlayer>().PlayFirstSoundFuryMode();
		}
	}
	
	private IEnumerator SecondAnimationFuryMode(){
		yield return new WaitForSeconds(1.2f);
		if(CanJalmenoMode){
			iTween.ScaleTo(spriteCanetteFuryMode, iTween.Hash ("scale",new Vector3(1.2f,1.2f,1f), "time",0.5f, "easetype", iTween.EaseType.easeInOutBack, "oncomplete","EndAnimationFuryMode", "oncompletetarget", gameObject));
		}
	}
	
	private IEnumerator WaitBeforeEndAnimationFuryMode(){
		yield return new WaitForSeconds(0.3f);
		if(CanJalmenoMode){
			EndAnimationFuryMode();
		}
	}
	
	private void EndAnimationFuryMode(){
		
		if(CanJalmenoMode){
			BrisDeGlace.SetActive(true);
			GameObject.FindGameObjectWithTag("AudioSourceFX").GetComponent<AudioPlayer>().PlaySecondSoundFuryMode();
			// Shows the broken-glass sprite, then waits 1.5 seconds before handing over to the
			// game.
			StartCoroutine(WaitBeforeEnd());
		}
	}
	
	private IEnumerator WaitBeforeEnd(){
		yield return new WaitForSeconds(1.5f);
		if(CanJalmenoMode){
			AllGameController.instance.FireEventDesactive(false);
			spriteCanetteFuryMode.transform.localScale = Vector3.zero;
            GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().DesactivePause();
			// Resumes the game and then switches the GameController into special mode.
			GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().ActivateFuryMode();
			spriteCanetteFuryMode.SetActive(false);
			BrisDeGlace.SetActive(false);
			GameObject.FindGameObjectWithTag("AudioSourceMusic").audio.mute = false;
			GameObject.FindGameObjectWithTag("AudioSourceMusic").GetComponent<KeepOnLoad>().JalmenoModeStart();
			// Grows the mode message to full scale over one second, then tweenSpriteScript.Tweek
			// plays its own effect.
			iTween.ScaleTo(JalmenoModeMessage,iTween.Hash("scale",Vector3.one,"time",1f,"easetype",iTween.EaseType.easeInElastic,"oncomplete","TweenMessageJalmenoMode","oncompletetarget",gameObject));
		}
	}
	
	private void TweenMessageJalmenoMode(){
		tweenSpriteScript.Tweek();
	}
	
	//desctive l'annimation de furymode
	private void DesactiveFuryModeAnimation(){
		// Clearing the flag does not stop running coroutines; they each check it and end early.
		// Only DesactivePopupGameOver re-arms it.
		ButtonMenuPrincipal.collider.enabled = true;
		CanJalmenoMode = false;
		// Stops any tween on the can so that no pending oncomplete callback fires after the reset.
		iTween.Stop(spriteCanetteFuryMode);
		spriteCanetteFuryMode.transform.localScale = Vector3.zero;
		BrisDeGlace.SetActive(false);
		spriteCanetteFuryMode.SetActive(false);
		GameObject.FindGameObjectWithTag("AudioSourceMusic").audio.mute = false;
		GameObject.FindGameObjectWithTag("AudioSourceMusic").GetComponent<KeepOnLoad>().JalmenoModeEnd();
	}
	
	//active le message du No plus de possibilité
	public void ActivateNoMoreMovesMessage(){
		PanelNoMoreMoves.SetActive(true);
	}
	
	//desactive le message du no more moves
	public void DesactiveNoMoreMovesMessages(){
		PanelNoMoreMoves.SetActive(false);
	}

	public void ActivateTweekBonus(BonusType type){
		// Only timer30 and score have an on-screen indicator; any other type is ignored.
		switch(type){
			case BonusType.timer30:
				LabelTimerBonus.SetActive(true);
				break;

			case BonusType.score :
				ScoreBonusTweek.SetActive (true);
				break;

			default:
				break;
				
		}
	}
	
	public void DesactiveTweekBonus(BonusType type){
		switch(type){
			case BonusType.timer30:
				LabelTimerBonus.SetActive(false);
				break;

			case BonusType.score :
				ScoreBonusTweek.SetActive(false);
				break;

			default:
				break;
		}

	}
}
