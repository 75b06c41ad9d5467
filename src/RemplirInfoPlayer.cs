using UnityEngine;
using System.Collections;

/// <summary>
/// Profile of the play screen: name, score, lives, picture and the time left to the next life.
/// </summary>
public class RemplirInfoPlayer : MonoBehaviour {

	public UILabel LabelName;
	public UILabel LabelScore;
	public UILabel LabelLife;
	public UILabel LabelTimeLife;
	public UITexture texturePic;

	public void remplirPanel(string name, string pictureUrl, int score, int nbrLife){
		LabelName.text = name;
		LabelScore.text = score.ToString();
		LabelLife.text = nbrLife.ToString();
		// No picture url until Facebook gave one.
		if(pictureUrl != null){
			StartCoroutine(FillPic(pictureUrl));
		}
	}

	private IEnumerator FillPic(string url){
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null){
			texturePic.mainTexture = www.texture;
		}
	}

	private void OnEnable(){
		AllGameController.instance.FakeCalculLife += UpdateLife;
	}

	private void OnDisable(){
		AllGameController.instance.FakeCalculLife -= UpdateLife;
	}

	private void UpdateLife(int nbrLife){
		LabelLife.text = nbrLife.ToString();
	}

	void Update () {
		LabelTimeLife.text = AllGameController.instance.currentTimeLifeLabel;
	}
}
