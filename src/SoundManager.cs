/*
 * Stores one volume in PlayerPrefs under VolumeSound and applies it to three audio sources.
 * ChangeValueSound sets this object's own source to the full value, the music source tagged
 * AudioSourceMusic to 0.155 times the value, and the first child's tick source to the value when
 * it is 0.15 or below, otherwise to 1. Changes are ignored until initSound has run from Start.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	private bool soundOn;
	public UISprite spriteSoundButton;
	private float initialVolumeMusic;
	private float volumeSound;
	private AudioSource SourceMusic;
	private AudioSource tictacAudioSource;

	private AudioSource actualAudioSource;
	private bool init;

	public UISlider sliderSound;

	void Awake(){
		actualAudioSource = GetComponent<AudioSource>();
		initialVolumeMusic = 0.155f;
		init = false;
		volumeSound = PlayerPrefs.GetFloat ("VolumeSound", 1f);
		actualAudioSource.volume = volumeSound;
	}

	// Use this for initialization
	void Start () {
		tictacAudioSource = transform.GetChild(0).audio;
		SourceMusic = GameObject.FindGameObjectWithTag("AudioSourceMusic").audio;
		initSound();
	}

	public void initSound () {
		if (init == false) {
			init = true;
			sliderSound.value = volumeSound;
			// For example, a volume of 0.1 sets the tick source to 0.1, while 0.5 sets it to 1.
			if (volumeSound <= 0.15) {
				tictacAudioSource.volume = volumeSound;
			} else {
				tictacAudioSource.volume = 1;
			}
		}
	}

	public void ButtonSoundOnOff() {
	}

	public void ChangeValueSound(float Value){
		if (init) {
			PlayerPrefs.SetFloat("VolumeSound",Value);
			volumeSound = Value;
			actualAudioSource.volume = Value;
			if (SourceMusic == null){
				SourceMusic = GameObject.FindGameObjectWithTag ("AudioSourceMusic").audio;
			}
			SourceMusic.volume = initialVolumeMusic * Value;
			if (tictacAudioSource == null){
				tictacAudioSource = transform.GetChild(0).audio;
			}
			if(volumeSound <= 0.15){
				tictacAudioSource.volume = volumeSound;
			}else{
				tictacAudioSource.volume = 1;
			}
		}
	}
}
