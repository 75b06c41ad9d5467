/*
 * Closes the like-page popup in the menu HUD when clicked.
 */
using UnityEngine;

public class ClosePopupLike : MonoBehaviour {
	private void OnClick(){
		HudControllerScene.instance.DesactivePopupLikePage();
	}
	
}
