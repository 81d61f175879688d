/*
 * Plays one fullscreen splash movie, chosen by the first flag that is set in the order declared,
 * then loads build scene 1. With no flag set it goes straight to scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashVideo : MonoBehaviour {
	public bool vitalSplash,pelderixSplash,titanSplash,whiplashSplash,bribeVelSplash;
	void Start () {
		if (vitalSplash) {
			Handheld.PlayFullScreenMovie ("Vital.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		} else if (pelderixSplash) {
			Handheld.PlayFullScreenMovie ("PELDERIX.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		} else if (titanSplash) {
			Handheld.PlayFullScreenMovie ("Titan.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		}else if(whiplashSplash){
			Handheld.PlayFullScreenMovie ("Whiplash.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		}else if(bribeVelSplash){
			Handheld.PlayFullScreenMovie ("BRAVAREN.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		}
		// On handheld platforms the movie call pauses the player until playback ends, so this load
		// follows the video.
		SceneManager.LoadScene (1);
	}
}
