/*
 * Starts the level timer and ends the drumroll on first contact, then removes itself so it fires
 * once.
 */
using UnityEngine;

public class StartTrigger : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		Camera.main.GetComponent<GameController>().setTimerRunning(true);
		Camera.main.GetComponent<MusicPlayer>().endDrumroll();
		Destroy (gameObject);
	}
}
