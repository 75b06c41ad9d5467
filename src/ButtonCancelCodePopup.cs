/*
 * Closes the bonus-code popup in whichever scene is loaded, re-enabling the shared buttons first.
 */
using UnityEngine;

public class ButtonCancelCodePopup : MonoBehaviour {

	private void OnClick(){
		AllGameController.instance.FireEventDesactive(false);
		
		if(Application.loadedLevelName == "MenuScene"){
			HudControllerScene.instance.DesactivePopupCode();
		}else{
			HUDControllerGame.instance.DesactiveCodePopup();
		}
	}
}
