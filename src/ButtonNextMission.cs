/*
 * Starts the next mission; the collider goes off on click so one tap sends one request.
 */
using UnityEngine;

public class ButtonNextMission : MonoBehaviour {

	private void Start(){
		collider.enabled = true;
	}
	
	
	private void OnClick(){
		collider.enabled = false;
		AllGameController.instance.PlayNextButton();
	}
}
