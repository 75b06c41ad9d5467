using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Help popup: one band per life request received; its "ask friends" button sends a life request.
/// </summary>
public class RemplirPopupHelp : MonoBehaviour {

	public RemplirBandHelpFriend[] ListBandHelp;

	public void RemplirPopup(List<requests> listRequests){
		for(int i = 0; i < ListBandHelp.Length; i++){
			if(i < listRequests.Count){
				ListBandHelp[i].gameObject.SetActive(true);
				ListBandHelp[i].RemplirBand(listRequests[i]);
			}else{
				ListBandHelp[i].gameObject.SetActive(false);
			}
		}
	}

	//Button demander des vies (UIButtonMessage)
	public void DemanderVieAmis(){
		FacebookController.instance.SendLifeRequest();
	}
}
