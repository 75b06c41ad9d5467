/*
 * Login form button: a click validates the linked form. While enabled it follows
 * AllGameController's shared disable and enable events, so it cannot be pressed while other
 * buttons are locked.
 */
using UnityEngine;

public class ButtonLoginFormulaire : MonoBehaviour {
	public RemplirFormulaire formulaireScript;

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
			// Re-enabling also resets the child sprite's color to white.
			GetComponentInChildren<UISprite>().color = Color.white;
		}
	}
	
	
	private void OnClick(){
		formulaireScript.ValiderFormulaire();
	}
}
