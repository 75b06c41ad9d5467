/*
 * Opens the pyramid screen in the menu HUD. While enabled it follows AllGameController's shared
 * disable and enable events, turning its collider off and on with the other buttons.
 */
using UnityEngine;

public class ButtonOpenPyramid : MonoBehaviour {
	
	private void OnClick(){
		HudControllerScene.instance.ActivatePyramideScreen();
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
