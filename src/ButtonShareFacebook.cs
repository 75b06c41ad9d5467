using UnityEngine;

/// <summary>
/// Shares the won mission on the player's Facebook wall.
/// </summary>
public class ButtonShareFacebook : MonoBehaviour {

	private int idLevel;
	private long score;

	public void InitButton(int _idLevel, long _score){
		idLevel = _idLevel;
		score = _score;
	}

	private void OnClick(){
		FB.Feed(
			link: "https://www.facebook.com/" + FacebookController.idPageFacebook,
			linkName: "Mission réussie !",
			linkCaption: "J'ai réussi la mission " + idLevel + " avec " + score + " points !",
			linkDescription: "Viens jouer avec moi et essaie de faire mieux !");
	}
}
