/*
 * Flips a cap between its closed sprite and its reversed side, which shows Code in the label.
 */
using UnityEngine;

public class RemplirBouchonCode : MonoBehaviour {

	public UILabel LabelCode;
	public string Code;
	public GameObject BouchonSprite;
	public GameObject BouchonInvrese;

	public void remplirBouchon(bool isShown) {

		if (isShown) {
			LabelCode.text = Code;
			BouchonSprite.SetActive(false);
			BouchonInvrese.SetActive(true);
		} else {
			BouchonSprite.SetActive(true);
			BouchonInvrese.SetActive(false);
		}
	}

}
