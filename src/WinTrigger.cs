/*
 * Ends the level on contact: stops the timer, disables the ball's input, tells GameController the
 * level is won, plays the win sound and particles, and removes itself so it fires once.
 */
using UnityEngine;

public class WinTrigger : MonoBehaviour {
	
	public GameObject winParticles;
	public AudioClip winSound;
	
	void OnTriggerEnter (Collider other) {
		Camera.main.GetComponent<GameController>().setTimerRunning(false);
		
		// disable player input
		((BallBehaviour) FindObjectOfType(typeof(BallBehaviour))).disableInput();
		
		// show victory screen, do stuff
		Camera.main.GetComponent<GameController>().setWon();
		
		AudioSource.PlayClipAtPoint (winSound, Camera.main.transform.position, MusicPlayer.volume);
		Instantiate(winParticles, transform.position, transform.rotation);
		Destroy (gameObject);
	}
}
