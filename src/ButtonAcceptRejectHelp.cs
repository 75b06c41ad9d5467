using UnityEngine;

/// <summary>
/// Accept or reject button of a life request band.
/// </summary>
public class ButtonAcceptRejectHelp : MonoBehaviour {

	public bool isAccept;			//accepter, sinon rejeter
	private requests request;

	public void SetButton(requests _request){
		request = _request;
	}

	private void OnClick(){
		string idUser = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>().Player.Id;
		ConnectionController.instance.RequestLifeInviteReceived(idUser, FB.AccessToken, request, isAccept);
	}
}
