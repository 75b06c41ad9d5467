using UnityEngine;

/// <summary>
/// One script for two roles: the pause toggle and a button that only resumes.
/// </summary>
public class ButtonPause : MonoBehaviour {
	public bool isPauseButton;
	private bool isPause;
	
	private void Start(){
		isPause = false;
	}
	
	
	private void OnClick(){
		if(isPauseButton){
			// The resume button or another popup may have closed the pause popup, so the popup's
			// state is read before the toggle.
			isPause = HUDControllerGame.instance.PopupPause[0].activeSelf;
			if(isPause){
				isPause = false;
				HUDControllerGame.instance.DesactivePopupPause();
			}else{
				isPause = true;
				HUDControllerGame.instance.ActivatePopupPause();
			}
		}else{
			// A button that is not the pause toggle always closes the pause popup.
			HUDControllerGame.instance.DesactivePopupPause();
		}
	}
	
	
	private void OnEnable(){												//OnEnable
		// Joins the global lock and unlock events so pausing is blocked while another popup is
		// open.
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
