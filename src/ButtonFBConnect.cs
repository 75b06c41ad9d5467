/*
 * Starts Facebook login through the FacebookController singleton when clicked.
 */
using UnityEngine;

public class ButtonFBConnect : MonoBehaviour {

	private void OnClick(){		
		FacebookController.instance.ConnectFB();
	}
}
