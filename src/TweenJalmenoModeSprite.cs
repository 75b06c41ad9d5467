using UnityEngine;

/// <summary>
/// Shakes the fury mode message once it has grown in.
/// </summary>
public class TweenJalmenoModeSprite : MonoBehaviour {

	public void Tweek(){
		iTween.PunchRotation(gameObject, iTween.Hash("amount", new Vector3(0, 0, 10), "time", 1f, "easetype", iTween.EaseType.easeOutSine, "islocal", true));
	}
}
