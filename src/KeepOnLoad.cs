using UnityEngine;

/// <summary>
/// The music source: kept across scene loads, it switches to the fury music and back.
/// </summary>
public class KeepOnLoad : MonoBehaviour {

	private static bool createdKOL = false;
	public AudioClip MusicNormal;
	public AudioClip MusicJalmenoMode;

	void Awake() {
		if(!createdKOL){
			DontDestroyOnLoad(this.gameObject);
			createdKOL = true;
		}else{
			Destroy(this.gameObject);
		}
	}

	public void JalmenoModeStart(){
		audio.clip = MusicJalmenoMode;
		audio.Play();
	}

	public void JalmenoModeEnd(){
		audio.clip = MusicNormal;
		audio.Play();
	}
}
