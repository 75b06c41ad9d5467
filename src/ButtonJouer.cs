/*
 * Play button: a click asks AllGameController to show loading and request a life. While enabled it
 * follows the shared disable and enable events, turning its collider off and back on.
 */
using UnityEngine;

public class ButtonJouer : MonoBehaviour{
	private void OnClick(){
		AllGameController.instance.PlayButton();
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
		// On re-enable the child sprite's color is reset to white.
		if(collider != null){
			collider.enabled = true;
			GetComponentInChildren<UISprite>().color = Color.white;
		}
	}
}
