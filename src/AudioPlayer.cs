/*
 * Plays each sound effect as a one-shot on the AudioSource of its own object, taking the clips
 * from its public fields.
 */
using UnityEngine;

public enum PlayFx { BOGAMODE }

/// <summary>
/// Sound effects, played on this object's AudioSource.
/// </summary>
public class AudioPlayer : MonoBehaviour {

	public AudioClip[] LetterSounds;			//un son par lettre collectée
	public AudioClip ScreenSound;
	public AudioClip BGMSound;
	public AudioClip BogaModeSound;
	public AudioClip FirstSoundFuryMode;
	public AudioClip SecondSoundFuryMode;

	public void PlayLetterSound(int letter){
		// The index goes straight into LetterSounds; BuildMenu gives it four clips, so 0 to 3 are
		// valid.
		audio.PlayOneShot(LetterSounds[letter]);
	}

	public void PlayScreenSound(){
		audio.PlayOneShot(ScreenSound);
	}

	public void loadBGM(){
		audio.PlayOneShot(BGMSound);
	}

	/// <summary>
	/// A value other than BOGAMODE matches no case and plays nothing.
	/// </summary>
	public void playSound(PlayFx fx){
		switch(fx){
			case PlayFx.BOGAMODE:
				audio.PlayOneShot(BogaModeSound);
				break;
		}
	}

	public void PlayFirstSoundFuryMode(){
		audio.PlayOneShot(FirstSoundFuryMode);
	}

	public void PlaySecondSoundFuryMode(){
		audio.PlayOneShot(SecondSoundFuryMode);
	}
}
