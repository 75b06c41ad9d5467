/*
 * Closes the error or info popup when clicked and sends the player to the screen that matches the
 * stored popup type. The HUD first calls setButtonError or setButtonInfo, which sets which of the
 * two switches runs.
 */
using UnityEngine;

public class ButtonOKPopupError : MonoBehaviour {
	private TypePopupError typeError;
	private bool isErrorButton;
	
	private TypePopupInfo typeInfo;
	
	
	public void setButtonError(TypePopupError _typeError, bool _isErrorButton){
		typeError = _typeError;
		isErrorButton = _isErrorButton;
	}
	
	
	public void setButtonInfo(TypePopupInfo _typeInfo, bool _isErrorButton){
		typeInfo = _typeInfo;
		isErrorButton = _isErrorButton;
	}
	
	
	private void OnClick(){
		// The log shows typeError even when the button was set up for an info popup.
		Debug.Log("Click Button " + typeError.ToString());
		
		if(isErrorButton == true){
			switch(typeError){
				case TypePopupError.FBConnect :
					HudControllerScene.instance.AfficheFBLoginScreen();
					break;
					
				case TypePopupError.GetUser :
					HudControllerScene.instance.AfficheFBLoginScreen();
					break;
				case TypePopupError.SendUserProfile :
					UserManager userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
					HudControllerScene.instance.AfficheLoginScreen(userMan.Player);
					break;
				// With no menu HUD present the game scene is loaded, so the menu scene is loaded
				// instead of switching screens.
				case TypePopupError.CompletedLevelInfo:
					if(HudControllerScene.instance != null){
						HudControllerScene.instance.AffichePlayScreen();
					}else{
						Debug.Log("loadLevel");
						Application.LoadLevel("MenuScene");
					}
					break;
				case TypePopupError.SendUserLevelInfo :
					if(HudControllerScene.instance != null){
						HudControllerScene.instance.AffichePlayScreen();
					}else{
						Debug.Log("loadLevel");
						Application.LoadLevel("MenuScene");
					}
					break;
				// Reopens the code popup in whichever HUD exists so the player can enter the code
				// again.
				case TypePopupError.SendBonusCodeError :
					if(HUDControllerGame.instance != null){
						HUDControllerGame.instance.ActivateCodePopup();
					}else{
						HudControllerScene.instance.ActivePopupCode();
					}
					break;
				case TypePopupError.SendBonusCodeNotAllowed :
					break;
				case TypePopupError.SendBonusCodeMalformed :
					break;
					
				// Outside the menu scene this flags a lost connection on AllGameController and
				// returns to the menu.
				case TypePopupError.ConsumeLifeError :
					if(HudControllerScene.instance == null){
						AllGameController.instance.NoConnexion = true;
						Application.LoadLevel("MenuScene");
					}else{
						HudControllerScene.instance.AffichePlayScreen();
					}
					break;
				case TypePopupError.ConsumeLifeNoMoreLife:
					HudControllerScene.instance.AffichePlayScreen();
					break;
					
				case TypePopupError.Leaderboard:
					break;
					
				case TypePopupError.LifeInvite:
					if(HUDControllerGame.instance != null){
						HUDControllerGame.instance.DesactivePopupHelp();
					}else{
						HudControllerScene.instance.DesactivePopupHelp();
					}
					break;
					
				case TypePopupError.LifeInviteReceived:
					if(HUDControllerGame.instance != null){
						HUDControllerGame.instance.ActivePopupHelp();
					}else{
						HudControllerScene.instance.ActivePopupHelp();
					}
					break;
			
				default:
					AllGameController.instance.FireEventErrorDesactive();
					break;
			}
			// The error popup is closed after every case, including the ones with no action.
			AllGameController.instance.FireEventErrorDesactive();	
		}else{
			// The info branch closes the popup first, then for an accepted code shows the pyramid
			// in the menu or tells the game HUD.
			AllGameController.instance.FireEventInfoDesactive();
			switch(typeInfo){
				case TypePopupInfo.SendBonusCode:
					if(HudControllerScene.instance != null){
						HudControllerScene.instance.ActivatePyramideScreen();
					}else{
						HUDControllerGame.instance.CodeAccepted();
					}
					break;
			}
		}
	}
}
