/*
 * Loops two iTween punch rotations on this object while it is enabled, with each tween's
 * oncomplete starting the other one. Each punch uses a random amount and duration, and the second
 * waits a random 7, 8 or 9 seconds, since the integer Range excludes 10. OnDisable stops the
 * chain.
 */
using UnityEngine;

public class MoveLogo : MonoBehaviour {

	void OnEnable(){
		MoveLogoBeforeShake ();
	}

	void MoveLogoBeforeShake(){
		iTween.PunchRotation (this.gameObject, iTween.Hash ("amount", new Vector3 (0, 0, Random.RandomRange (5f, 8f)), "time", Random.RandomRange(1f, 3f), "easetype", iTween.EaseType.easeInBounce, "islocal", true,
		                                                    "oncomplete", "ShakeLogoRandom", "oncompletetarget",this.gameObject));
	}

	void ShakeLogoRandom(){
		iTween.PunchRotation (this.gameObject, iTween.Hash ("amount", new Vector3 (0, 0, Random.RandomRange (-8f, -5f)), "time", Random.RandomRange(1f, 3f),"delay", Random.Range(7, 10), "easetype", iTween.EaseType.easeOutSine, "islocal", true,
		                                                    "oncomplete", "MoveLogoBeforeShake", "oncompletetarget",this.gameObject));
	}

	void OnDisable(){
		iTween.Stop (this.gameObject);
	}
}
