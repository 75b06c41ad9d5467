/*
 * Replays the mission; the collider goes off on click so one tap sends one request.
 */
using UnityEngine;

public class ButtonReplay : MonoBehaviour {

	private void Start(){
		collider.enabled = true;
	}
	
	
	private void OnClick(){
		collider.enabled = false;
		AllGameController.instance.ReplayButton();
	}
}
