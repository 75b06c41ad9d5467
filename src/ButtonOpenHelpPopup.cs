/*
 * Toggles the help popup and shows the pending request count on its labels. A click while
 * isActiveButton is true refreshes the count, flips the flag and opens the popup; a click while it
 * is false re-enables the shared buttons and closes the popup.
 */
using UnityEngine;

public class ButtonOpenHelpPopup : MonoBehaviour {
	public bool isActiveButton;		//if button Active
	
	private UserManager userMan;
	public UILabel[] LabelNbrMessage;			//Value of message label
	
	public void SetButton(){
		if(userMan == null){
			userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
		}
		// Each label gets the same count, read from UserManager's request list.
		int nbrMessage = userMan.listRequests.Count;
		for(int i = 0; i < LabelNbrMessage.Length; i++){
			LabelNbrMessage[i].text = nbrMessage.ToString();
		}
	}
	
	
	private void Start(){
		isActiveButton = true;
	}
	
	
	/// <summary>
	/// Public, so other code can refresh the count and flip the state.
	/// </summary>
	public void ChangeButton(){
		SetButton();
		isActiveButton = !isActiveButton;
	}
	
	
	private void OnClick(){
		Debug.Log("OnClick ::: " + isActiveButton);
		if(isActiveButton){
			ChangeButton();
			//activatePopup help
			if(HUDControllerGame.instance != null){
				HUDControllerGame.instance.ActivePopupHelp();
			}else{
				HudControllerScene.instance.ActivePopupHelp();
			}
		}else{
			// This branch does not flip isActiveButton; only ChangeButton does.
			AllGameController.instance.FireEventDesactive(false);
			if(HUDControllerGame.instance != null){
				HUDControllerGame.instance.DesactivePopupHelp();
			}else{
				HudControllerScene.instance.DesactivePopupHelp();
			}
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
		// While isActiveButton is false, the shared events leave this collider as it is, so the
		// button stays clickable when other buttons are locked.
		if(isActiveButton && collider != null){
			collider.enabled = false;
		}
	}
	
	
	private void ReactiveButton(){											//ReactiveButton
		if(isActiveButton && collider != null){
			collider.enabled = true;
			GetComponentInChildren<UISprite>().color = Color.white;
		}
	}
}
