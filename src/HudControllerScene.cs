/*
 * Drives the scene's HUD by switching groups of GameObjects on and off: each screen or popup is an
 * inspector array whose elements are all activated or deactivated together, and element 0 of
 * several arrays carries the component that fills that panel. Start subscribes the show and hide
 * methods to AllGameController's events and picks the first screen from that controller's update,
 * NoConnexion and backFromGame flags; OnDestroy removes the same handlers. Popup openers call
 * FireEventDesactive(true), while closing the error, info or like-page popup calls it with false.
 * PlayActiveScreen gates the leaderboard slide-in, and UserManager and AudioPlayer are found by
 * tag when first needed.
 */
using UnityEngine;
using SimpleJSON;

public class HudControllerScene : MonoBehaviour {

	public static HudControllerScene instance;
	
	public GameObject[] PlayScreen;
	
	public GameObject[] LoginScreen;
	
	public GameObject[] LoadingScreen;
	
	/// <summary>
	/// For PopupHelp, PyramideScreen, PopupInfo and PopupError, element 0 must hold the component
	/// that fills the panel, so these arrays cannot be empty when their show method runs.
	/// </summary>
	public GameObject[] PopupCode;

	public GameObject[] PopupHelp;

	public GameObject[] PyramideScreen;
	
	public GameObject[] PopupInfo;
	
	public GameObject[] PopupError;
	
	public GameObject[] FBLogin;

	public GameObject LogoBogaLogin;
	
	public GameObject ContainerFormulaire;
	
	public GameObject ContainerLeaderboard;
	
	/// <summary>
	/// Filled lazily by tag lookup in the like-page, help and error methods, whichever runs first.
	/// </summary>
	private UserManager userMan;
	
	public GameObject ButtonFacebookConnect;

	public GameObject LikePageHintContainer;

	public GameObject LikePageHint;

	public GameObject ButtonLikePage;

	public GameObject PopupLikePage;

	public RemplirInfoPlayer ContainerProfile;

	public ButtonBonus[] buttonBonusList;
	
	private AudioPlayer audioScript;
	
	public GameObject PopupUpdateObject;
	
	public UIInput inputcode;
	
	public ButtonOpenHelpPopup buttonMessage;

	/// <summary>
	/// True after the loading screen is hidden and false once the leaderboard has slid in or been
	/// reset, so ActivateLeaderBoard runs its slide at most once per pass through
	/// DesactiveLoadingScreen.
	/// </summary>
	public bool PlayActiveScreen;
	
	// Use this for initialization
	
	void Awake()
	{
		PlayActiveScreen = true;
		instance = this;
	}
	
	void OnDestroy()
	{
		AllGameController.instance.DesactiveLoadingScene -= DesactiveLoadingScreen;
		AllGameController.instance.ActivateLoadingScene -= AfficheLoadingScreen;
		
		AllGameController.instance.PopupErrorEvent -= ActivatePopupError;
		AllGameController.instance.PopupInfoEvent -= ActivatePopupInfo;
		
		AllGameController.instance.PopupErrorEventDesactive -= DesactivePopupError;
		AllGameController.instance.PopupInfoEventDesactive -= DesactivePopupInfo;

		AllGameController.instance.LikePageEvent -= AfficheHintLikePage;

	}
	
	void Start () {

		// The update popup is hidden before the branch below decides whether to show it again
		// through PopupUpdate.
		DesactivePopupUpdate();
		AllGameController.instance.DesactiveLoadingScene += DesactiveLoadingScreen;
		AllGameController.instance.ActivateLoadingScene += AfficheLoadingScreen;

		AllGameController.instance.PopupErrorEvent += ActivatePopupError;
		AllGameController.instance.PopupInfoEvent += ActivatePopupInfo;

		AllGameController.instance.PopupErrorEventDesactive += DesactivePopupError;
		AllGameController.instance.PopupInfoEventDesactive += DesactivePopupInfo;

		AllGameController.instance.LikePageEvent += AfficheHintLikePage;

		// Starting the logo at zero scale lets the ScaleTo in AffichePlayScreen grow it from
		// nothing.
		LogoBogaLogin.transform.localScale = Vector3.zero;

		// When update is false, only PopupUpdate runs: it shows the loading screen and the update
		// popup and leaves the Facebook button hidden.
		if (AllGameController.instance.update){
			if (AllGameController.instance.NoConnexion){
				// The flag is cleared here so a later Start does not take this branch again unless
				// the controller sets it anew.
				AllGameController.instance.NoConnexion = false;
				DesactivePopupCode();
				// Hidden whether or not it was open; that hide flips its help button back via
				// ChangeButton only if it was.
				DesactivePopupHelp();
				DesactivePyramideScreen();
				DesactivePopupInfo();
				DesactivePopupError();
				DesactiveLoginScreen();
				DesactiveLoadingScreen();
				AffichePlayScreen();
			}else if (!AllGameController.instance.backFromGame){
				// The first entry into the scene shows only the loading screen;
				// AfficheLoadingScreen hides the play screen and leaderboard too.
				DesactivePlayScreen();
				DesactivePopupCode();
				DesactivePopupHelp();
				DesactivePyramideScreen();
				DesactivePopupInfo();
				DesactivePopupError();
				DesactiveLoginScreen();
				AfficheLoadingScreen();
			}else{
				DesactiveLoadingScreen();
				DesactivePopupCode();
				DesactivePopupHelp();
				DesactivePyramideScreen();
				DesactivePopupInfo();
				DesactivePopupError();
				DesactiveLoginScreen();

				AffichePlayScreen();

				if (AllGameController.instance.popupNoMoreLife){
					// Consumed once, so the no-more-life popup is shown on this return from a game
					// only.
					AllGameController.instance.popupNoMoreLife = false;
					ActivatePopupError(TypePopupError.ConsumeLifeNoMoreLife);
				}
			}

			InitButton();
		}else{
			PopupUpdate();
		}
	}

	public void InitButton(){
		if (FB.IsLoggedIn){
			ButtonFacebookConnect.SetActive(false);
		}else{
			ButtonFacebookConnect.SetActive(true);
		}
	}

	
	/// <summary>
	/// Only a success runs the animation; false leaves the hint and button unchanged. The tween
	/// drives a value from 1 to 0 over one second into FunctionUpdateLikePage, then calls
	/// FunctionDesactiveLikePage.
	/// </summary>
	public void AfficheHintLikePage (bool success){
		if (success){
			ButtonLikePage.SetActive(false);
			LikePageHint.SetActive(true);
			// Reset to the start state (y 0, full scale, opaque) so a repeated success starts the
			// animation over.
			LikePageHint.transform.localPosition = new Vector3(LikePageHint.transform.localPosition.x,0f,0f);
			LikePageHint.transform.localScale = new Vector3(1f,1f,1f);
			LikePageHintContainer.GetComponent<UIWidget>().alpha = 1f;
			iTween.ValueTo(gameObject,iTween.Hash("from",1,
			                                      "to",0,
			                                      "time",1f,
			                                      "onupdatetarget",gameObject,
			                                      "onupdate","FunctionUpdateLikePage",
			                                      "oncompletetarget",gameObject,
			                                      "oncomplete","FunctionDesactiveLikePage"));
		}
	}

	void FunctionUpdateLikePage (float value){
		// The hint rises as it fades: at value 0.5 it sits at y 22.5 with scale 0.5 and alpha 0.5;
		// at 0 it reaches y 45, scale 0 and alpha 0.
		LikePageHint.transform.localPosition = new Vector3(LikePageHint.transform.localPosition.x,
		                                                   45f * (1f-value), 
		                                                   0f);
		LikePageHint.transform.localScale = new Vector3(1f*value,
		                                                1f*value,
		                                                1f*value);
		LikePageHintContainer.GetComponent<UIWidget>().alpha = value;
	}

	void FunctionDesactiveLikePage (){
		LikePageHint.SetActive(false);

		if (userMan == null){
			userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
		}
		// The life is added only once the animation has finished, not when the success event
		// arrives.
		userMan.AddLife();
	}

	public void AffichePopupLikePage (){
		DesactivePopupError();

		// The error popup is closed first because its close calls FireEventDesactive(false); the
		// true sent here must come after it.
		AllGameController.instance.FireEventDesactive(true);
		PopupLikePage.SetActive(true);
	}

	public void DesactivePopupLikePage (){
		AllGameController.instance.FireEventDesactive(false);
		FacebookController.instance.CheckPageLike();
		PopupLikePage.SetActive(false);
	}

	public void AfficheButtonLikePage (bool Affiche){
		ButtonLikePage.SetActive(Affiche);
	}

	public void AfficheMessageNoMoreLife (){
		ActivatePopupError(TypePopupError.ConsumeLifeNoMoreLife);
	}

	public void AffichePlayScreen(bool ShowMessageHelp = false)
	{
		// Hiding the loading screen sets PlayActiveScreen to true, so the leaderboard can slide in
		// again.
		DesactiveLoadingScreen();
		DesactiveLoginScreen();
		DesactivePyramideScreen();
		if (audioScript == null){
			audioScript = GameObject.FindGameObjectWithTag("AudioSourceFX").GetComponent<AudioPlayer>();
		}
		audioScript.PlayScreenSound();

		// The logo grows to full scale over two seconds, then functionShakeLogoMenu gives it a
		// two-second punch rotation.
		iTween.ScaleTo(LogoBogaLogin,iTween.Hash("scale",Vector3.one,
		                                         "time",2,
		                                         "easetype",iTween.EaseType.easeInOutBounce,
		                                         "islocal",true,
		                                         "oncompletetarget",gameObject,
		                                         "oncomplete","functionShakeLogoMenu"));

		UserManager userManTmp = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();

		for (int i =0; i<PlayScreen.Length;i++){
			PlayScreen[i].SetActive(true);
		}

		for (int i = 0; i < buttonBonusList.Length; i++){
			// For each bonus button, the player's first bonus of the same type is wrapped in a new
			// Bonus and passed in; a type the player lacks passes null.
			if (userManTmp.Player.Bonuses.Exists(o => o.fromStringToBonusType() == buttonBonusList[i].typeBonus)){
				buttonBonusList[i].setButtonShowOff(new Bonus(userManTmp.Player.Bonuses.Find(o => o.fromStringToBonusType() == buttonBonusList[i].typeBonus)));
			}else{
				buttonBonusList[i].setButtonShowOff(null);
			}
		}

		FacebookController.instance.TakeFriendsList();

		ContainerProfile.remplirPanel(userManTmp.Player.Name,userManTmp.Player.Picture,userManTmp.Player.Score,userManTmp.Player.Life.nbrLife);

		buttonMessage.SetButton();

		// SetButton runs first, then ChangeButton flips the button to match the opened help popup;
		// DesactivePopupHelp flips it back when the popup was open.
		if (ShowMessageHelp){
			buttonMessage.ChangeButton();
			ActivePopupHelp();
		}

	}

	void functionShakeLogoMenu (){
		iTween.PunchRotation(LogoBogaLogin,iTween.Hash("amount",new Vector3(0,0,6),
		                                               "time",2,
		                                               "easetype",iTween.EaseType.easeOutSine,
		                                               "islocal",true))	;
	}
	
	public void DesactivePlayScreen()
	{
		// Stopping the tweens and resetting rotation and scale means the next AffichePlayScreen
		// replays the grow-and-shake from zero.
		iTween.Stop(LogoBogaLogin);
		LogoBogaLogin.transform.localRotation = Quaternion.identity;
		LogoBogaLogin.transform.localScale = Vector3.zero;

		for (int i =0; i<PlayScreen.Length;i++){
			PlayScreen[i].SetActive(false);
		}
	}

	public void AfficheLoginScreen(User player)
	{
		// The leaderboard is hidden while the login form is up; DesactiveLoginScreen reactivates
		// it.
		ContainerLeaderboard.SetActive(false);
		DesactiveLoadingScreen();
		DesactivePlayScreen();
		for ( int i=0;i<LoginScreen.Length;i++){
			LoginScreen[i].SetActive(true);
		}
		ContainerFormulaire.GetComponent<RemplirFormulaire>().remplirContainer(player);
	}

	public void DesactiveLoginScreen()
	{
		ContainerLeaderboard.SetActive(true);

		for ( int i=0;i<LoginScreen.Length;i++){
			LoginScreen[i].SetActive(false);
		}
		
	}
	
	public void AfficheLoadingScreen()
	{
		DesactivePlayScreen();
		// DesactiveLeaderBoard also clears PlayActiveScreen and puts the leaderboard back at local
		// x 290, where the slide in ActivateLeaderBoard starts.
		DesactiveLeaderBoard();
		DesactivePyramideScreen();

		for ( int i=0;i<LoadingScreen.Length;i++){
			LoadingScreen[i].SetActive(true);
		}

		InitButton();
	}

	public void PopupUpdate(){
		AfficheLoadingScreen();
		// Runs after the InitButton inside AfficheLoadingScreen, so the button stays hidden even
		// when the player is not logged in.
		ButtonFacebookConnect.SetActive(false);
		PopupUpdateObject.SetActive(true);
	}

	public void DesactivePopupUpdate(){
		PopupUpdateObject.SetActive(false);
	}

	public void DesactiveLoadingScreen()
	{
		PlayActiveScreen = true;
		for ( int i=0;i<LoadingScreen.Length;i++){
			LoadingScreen[i].SetActive(false);
		}
	}

	//FBLOGIN

	public void DesactiveFBLoginScreen(){
		for ( int i=0;i<FBLogin.Length;i++){
			FBLogin[i].SetActive(false);
		}
	}

	public void AfficheFBLoginScreen(){
		for ( int i=0;i<FBLogin.Length;i++){
			FBLogin[i].SetActive(true);
		}
	}

	//POPUP CODE

	public void ActivePopupCode()
	{
		DesactivePopupError();
		AllGameController.instance.FireEventDesactive(true);
		for ( int i=0;i<PopupCode.Length;i++){
			PopupCode[i].SetActive(true);
		}


		//CLEAR VALUE INPUT CODE
		inputcode.value = string.Empty;

	}
	
	public void DesactivePopupCode()
	{

		for ( int i=0;i<PopupCode.Length;i++){
			PopupCode[i].SetActive(false);
		}
	}

	//POPUP HELP

	public void ActivePopupHelp(){
		AllGameController.instance.FireEventDesactive(true);
		for ( int i=0;i<PopupHelp.Length;i++){
			PopupHelp[i].SetActive(true);
		}
		if (userMan == null){
			userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
		}
		// The popup is filled with the UserManager's listRequests each time it opens.
		PopupHelp[0].GetComponent<RemplirPopupHelp>().RemplirPopup(userMan.listRequests);
	}

	public void DesactivePopupHelp(){
		// The message button is flipped back only when the popup was open.
		if (PopupHelp[0].activeSelf){
			buttonMessage.ChangeButton();
		}
		for ( int i=0;i<PopupHelp.Length;i++){
			PopupHelp[i].SetActive(false);
		}
	}

	//PYRAMIDE SCREEN

	public void ActivatePyramideScreen()
	{
		DesactivePlayScreen();
		DesactivePopupError();
		for ( int i=0;i<PyramideScreen.Length;i++){
			PyramideScreen[i].SetActive(true);
		}

		PyramideScreen[0].GetComponent<RemplirPyramidScreen>().RemplirScreen();
	}
	
	public void DesactivePyramideScreen()
	{
		for ( int i=0;i<PyramideScreen.Length;i++){
			PyramideScreen[i].SetActive(false);
		}
		// Stops any leaderboard slide still running.
		iTween.Stop(ContainerLeaderboard);
	}

	//ERROR

	private void ActivatePopupError(TypePopupError typeError, JSONNode responseJson = null){
		DesactivePopupError();
		DesactivePopupCode();
		DesactivePopupHelp();
		// For the no-more-life case the play screen is shown behind the popup, without the help
		// message.
		if (typeError == TypePopupError.ConsumeLifeNoMoreLife){
			AffichePlayScreen();
		}
		// Must follow DesactivePopupError, whose FireEventDesactive(false) would otherwise cancel
		// this call.
		AllGameController.instance.FireEventDesactive(true);
		for ( int i=0;i<PopupError.Length;i++){
			PopupError[i].SetActive(true);
		}
		if (userMan == null){
			userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
		}
		// The like-page button inside the error popup shows only when the player has not liked the
		// page.
		AfficheButtonLikePage(!userMan.Player.LikedPage);
		PopupError[0].GetComponent<RemplirPopupError>().RemplirErrorPopup(typeError,responseJson);
	}
	
	public void DesactivePopupError()
	{
		AllGameController.instance.FireEventDesactive(false);
		for ( int i=0;i<PopupError.Length;i++){
			PopupError[i].SetActive(false);
		}
	}

	//INFO

	private void ActivatePopupInfo(TypePopupInfo typeInfo, SimpleJSON.JSONNode responseJson = null){
		DesactivePopupError();
		DesactivePopupCode();
		DesactivePopupHelp();
		AllGameController.instance.FireEventDesactive(true);
		for ( int i=0;i<PopupInfo.Length;i++){
			PopupInfo[i].SetActive(true);
		}
		// The info popup is filled by the same RemplirPopupError component type, through its
		// RemplirPopupInfo method.
		PopupInfo[0].GetComponent<RemplirPopupError>().RemplirPopupInfo(typeInfo,responseJson);
	}
	
	public void DesactivePopupInfo()
	{
		AllGameController.instance.FireEventDesactive(false);
		for ( int i=0;i<PopupInfo.Length;i++){
			PopupInfo[i].SetActive(false);
		}
	}

	//LeaderBoardScreen

	public void ActivateLeaderBoard(bool Update = false)
	{
		// When PlayActiveScreen is false the call does nothing, so repeated calls do not restart
		// the slide or refill the weekly board.
		if (PlayActiveScreen){
			
			ContainerLeaderboard.SetActive(true);
			PlayActiveScreen = false;
			iTween.MoveTo(ContainerLeaderboard,iTween.Hash("x",0,
			                                               "time",1,
			                                               "islocal",true,
			                                               "easetype",iTween.EaseType.easeOutBack));
			ContainerLeaderboard.GetComponent<RemplirLeaderBoard>().RemplirLeaderBoardWeekly();
		}
	}
	
	public void DesactiveLeaderBoard()
	{
		PlayActiveScreen = false;
		iTween.Stop(ContainerLeaderboard);
		// Only x is reset to 290; y and z keep their current values.
		ContainerLeaderboard.transform.localPosition = new Vector3(290,
		                                                           ContainerLeaderboard.transform.localPosition.y,
		                                                           ContainerLeaderboard.transform.localPosition.z);
	}
}
