/*
 * Opens the bonus-code popup, choosing the menu or game HUD by the loaded scene name. While
 * enabled it follows AllGameController's shared disable and enable events, switching its collider
 * and resetting its sprite color.
 */
using UnityEngine;

public class ButtonOpenPopupCode : MonoBehaviour {

	private void OnClick(){
		if(Application.loadedLevelName == "MenuScene"){
			HudControllerScene.instance.ActivePopupCode();
		}else{
			HUDControllerGame.instance.ActivateCodePopup();
		}
	}
	
	
	private void OnEnable(){												//OnEnable
		AllGameController.instance.DesactiveButtonEvent += DesactiveButton;
		AllGameController.instance.ActiveButtonEvent += ReactiveButton;
	}
	
	
	private void OnDisable(){												//OnDisable
		AllGameController.instance.DesactiveButtonEvent -= DesactiveButton;		
		AllGameController.instance.ActiveButtonEvent -= ReactiveButton;	
	}
	
	
	private void DesactiveButton(){											//DesactiveButton
		if(collider != null){
			collider.enabled = false;
		}
	}
	
	
	private void ReactiveButton(){											//ReactiveButton
		if(collider != null){
			collider.enabled = true;
			GetComponentInChildren<UISprite>().color = Color.white;
		}
	}
}
