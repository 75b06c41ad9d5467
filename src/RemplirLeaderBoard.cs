/*
 * Shows one of three UserManager leaderboards in a fixed array of row bands. Each entry point sets
 * the title, hides its own tab button and shows the other two, slides the container (and in two
 * cases the general button) to a tab-specific local y with iTween, and then passes a copy of the
 * list to Remplir. Remplir resets the bands, orders the copy by score from highest to lowest,
 * fills one band per entry and hides the bands left over.
 */
using UnityEngine;
using System.Collections.Generic;
public class RemplirLeaderBoard : MonoBehaviour {
	
	public GameObject ButtonLeaderboardGeneral;
	public GameObject ButtonLeaderBoardWeekly;
	public GameObject ButtonLeaderBoardFriend;
	public UILabel LabelTitleLeaderBoard;
	public GameObject ContainerLeaderBoard;

	public RemplirLeaderBoardBand[] ListLeaderboardBand;
	UserManager userMan;
	public void RemplirLeaderBoardGeneral () {
		LabelTitleLeaderBoard.text = "Classement Général";
		ButtonLeaderboardGeneral.SetActive (false);
		ButtonLeaderBoardFriend.SetActive (true);
		ButtonLeaderBoardWeekly.SetActive (true);
		if(userMan == null){
			userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager>();
		}
		// Sorting this copy leaves UserManager's list order unchanged, but the LeaderBoardUser
		// objects are shared, so Rank changes made in Remplir reach them.
		List<LeaderBoardUser> tempList = new List<LeaderBoardUser>(userMan.leaderboard);
		iTween.MoveTo (ContainerLeaderBoard, iTween.Hash ("y", -220, "time", 0.2f, "islocal", true));
		string IDPlayer = userMan.Player.Id;
		
		Remplir(tempList, IDPlayer);
	}

	public void Remplir (List<LeaderBoardUser> listUsers, string idUser) {
		for (int i = 0; i < ListLeaderboardBand.Length; i++) {
			ListLeaderboardBand[i].Reset ();
		}

		// Sorted ascending by Score and then reversed; for example, scores 10, 30, 20 end up as
		// 30, 20, 10.
		listUsers.Sort(delegate(LeaderBoardUser x, LeaderBoardUser y) {
			return x.Score.CompareTo(y.Score);
		});
		listUsers.Reverse ();

		for (int i = 0; i < ListLeaderboardBand.Length; i++) {
			if (i < listUsers.Count) {
				ListLeaderboardBand [i].gameObject.SetActive (true);
				// Every other row gets its display position as its rank, starting at 1, while the
				// current player's row keeps the Rank already stored on it.
				if(listUsers[i].Id != idUser){
					listUsers[i].Rank = i + 1;
				}
				ListLeaderboardBand [i].RemplirBand (listUsers [i].Name, listUsers[i].Id, listUsers [i].Score, listUsers[i].Id == idUser, listUsers [i].Rank);
			} else {
				ListLeaderboardBand [i].gameObject.SetActive (false);
			}
		}
	}

	public void RemplirLeaderBoardWeekly () {
		LabelTitleLeaderBoard.text = "Classement Hebdomadaire";
		UserManager userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager> ();
		if (userMan == null) {
			userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager> ();
		}

		iTween.MoveTo (ContainerLeaderBoard, iTween.Hash ("y", -175, "time", 0.2f, "islocal", true));
		iTween.MoveTo (ButtonLeaderboardGeneral, iTween.Hash ("y", -390, "time", 0.2f, "islocal", true));
		List<LeaderBoardUser> tempList = new List<LeaderBoardUser>(userMan.leaderboardWeekly);
		ButtonLeaderboardGeneral.SetActive (true);
		ButtonLeaderBoardFriend.SetActive (true);
		ButtonLeaderBoardWeekly.SetActive (false);
		string IDPlayer = userMan.Player.Id;
		Remplir(tempList, IDPlayer);
	}

	public void RemplirLeaderBoardFriend () {
		LabelTitleLeaderBoard.text = "Classement Amis";
		UserManager userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager> ();
		if (userMan == null) {
			userMan = GameObject.FindGameObjectWithTag("UserManager").GetComponent<UserManager> ();
		}
		iTween.MoveTo (ContainerLeaderBoard, iTween.Hash ("y", -260, "time", 0.2f, "islocal", true));
		iTween.MoveTo (ButtonLeaderboardGeneral, iTween.Hash ("y", -80, "time", 0.2f, "islocal", true));
		List<LeaderBoardUser> tempList = new List<LeaderBoardUser>(userMan.leaderboardFriend);
		ButtonLeaderboardGeneral.SetActive (true);
		ButtonLeaderBoardFriend.SetActive (false);
		ButtonLeaderBoardWeekly.SetActive (true);
		string IDPlayer = userMan.Player.Id;
		Remplir(tempList, IDPlayer);
	}

}
