/*
 * Button that fills a shared leaderboard panel with one of three lists when clicked. While
 * enabled, it follows global events from AllGameController by turning its own collider off and on.
 */
using UnityEngine;

public class ActivateLeaderBoard : MonoBehaviour {

	public RemplirLeaderBoard conbtainerLeaderBoard ;
	public bool Weekly;
	public bool Friends;

	/// <summary>
	/// Friends takes precedence over Weekly, so with both flags set the friends list is shown.
	/// </summary>
	void OnClick() {
		if (Friends == false) {
			if (Weekly) {
				conbtainerLeaderBoard.RemplirLeaderBoardWeekly();
			} else {
				conbtainerLeaderBoard.RemplirLeaderBoardGeneral();
			}
		} else {
			conbtainerLeaderBoard.RemplirLeaderBoardFriend();
		}
	}
	void OnEnable() {
		AllGameController.instance.DesactiveButtonEvent += new AllGameController.EventDesactiveButton(DesactiveButton);
		AllGameController.instance.ActiveButtonEvent += new AllGameController.EventDesactiveButton(ReactiveButton);
	}

	void OnDisable() {
		// Removing a newly built delegate works because delegates compare equal by target and
		// method, so these calls undo the additions made in OnEnable.
		AllGameController.instance.DesactiveButtonEvent -= new AllGameController.EventDesactiveButton(DesactiveButton);
		AllGameController.instance.ActiveButtonEvent -= new AllGameController.EventDesactiveButton(ReactiveButton);
	}


	void DesactiveButton() {
		if (Application.loadedLevelName ==  "MenuScene") {
			
		}
		if (this.collider != null) {
			collider.enabled = false;
		}
	}

	void ReactiveButton() {
		if (Application.loadedLevelName == "MenuScene") {
			
		}
		if (this.collider != null) {
			collider.enabled = true;
		}
	}

}
