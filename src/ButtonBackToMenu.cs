using UnityEngine;

/// <summary>
/// Confirm button of the back-to-menu popup: the menu then opens on the play screen.
/// </summary>
public class ButtonBackToMenu : MonoBehaviour {

	private void OnClick(){
		AllGameController.instance.backFromGame = true;
		Application.LoadLevel("MenuScene");
	}
}
