/*
 * Keeps one persistent audio object across scenes and routes sounds through its children by index:
 * child 0 plays music, child 2 button clicks and child 3 level fail or complete clips. Slider
 * callbacks change volume and save it to PlayerPrefs. The set_ methods apply a given value and
 * move the matching slider without saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager_Script : MonoBehaviour {
	public static SoundManager_Script _instance;
	public Slider volumeSilder,musicSilder;
	public AudioClip mmSound,gpSound;
	public AudioClip buttonClick,levelFail,levelComplete;
	void Awake () {
		// The first instance becomes the shared one, and a later copy in another scene destroys
		// its own object.
		if (_instance == null) {
			_instance = this;
		} else if (_instance != this) {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}
	public void changeVolume(){
		// AudioListener.volume scales every audio source, so this is the master level; the music
		// slider affects only child 0.
		AudioListener.volume = volumeSilder.value;
		PlayerPrefs.SetFloat ("savedVolume", volumeSilder.value);
	}
	public void changeMusic_Vol(){
		transform.GetChild(0).GetComponent<AudioSource> ().volume = musicSilder.value;
		PlayerPrefs.SetFloat ("savedMusicVolume", musicSilder.value);
	}

	public void set_AudioListinerVolume(float volume){
		AudioListener.volume = volume;
		volumeSilder.value = volume;
	}
	public void set_AudioListinerMusic(float volume){
		transform.GetChild (0).GetComponent<AudioSource> ().volume = volume;
		musicSilder.value = volume;
	}
	public void playMusic_Sound(AudioClip clip){
		transform.GetChild (0).GetComponent<AudioSource> ().clip = clip;
		transform.GetChild (0).GetComponent<AudioSource> ().Play ();
	}
	public void gp_Sound_Stop(){
		transform.GetChild (0).GetComponent<AudioSource> ().Stop ();
	}
	public void gp_Sound_Resume(){
		transform.GetChild (0).GetComponent<AudioSource> ().Play ();
	}
	public void buttonClickSound(){
		transform.GetChild (2).GetComponent<AudioSource> ().clip = buttonClick;
		transform.GetChild (2).GetComponent<AudioSource> ().Play ();
	}
	public void levelFail_Or_CompleteSound(AudioClip clip){
		transform.GetChild (3).GetComponent<AudioSource> ().clip = clip;
		transform.GetChild (3).GetComponent<AudioSource> ().Play ();
	}
	public void Stop_levelFail_Or_CompleteSound(){
		transform.GetChild (3).GetComponent<AudioSource> ().Stop ();
	}
}
