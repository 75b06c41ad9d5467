/*
 * Sends the entered bonus code to the server, or shows an error label when no code was entered.
 */
using UnityEngine;

public class ButtonValiderCodePopup : MonoBehaviour {
	public UILabel LabelErrorCode;
	private string Code = string.Empty;

	private void Start(){
		LabelErrorCode.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Each call replaces the stored code with the whole input string.
	/// </summary>
	public void SaveCode(string Character){
		Code = Character;
	}
	
	
	private void OnEnable(){
		// Re-enabled on each show, since a send turns the collider off.
		collider.enabled = true;
	}
	
	
	private void OnClick(){
		// An empty code sends no request and shows the error label.
		if(Code != string.Empty){
			collider.enabled = false;
			LabelErrorCode.gameObject.SetActive(false);
			
			string IdUser = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>().Player.Id;
			
			ConnectionController.instance.RequestSendBonusCode(IdUser, Code, FB.AccessToken);
		}else{
			LabelErrorCode.gameObject.SetActive(true);
		}
	}
}
