/*
 * On trigger entry, unless loss colliders are disabled, marks the game crashed, stops the timer,
 * freezes the ball and blocks its input and pausing.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		GameController gc = Camera.main.GetComponent<GameController>();
		
		if (gc.lossCollidersDisabled) {
			return;
		}
		
		gc.setCrashed();
		gc.setTimerRunning(false);
		GameObject go = ((MonoBehaviour) FindObjectOfType(typeof(BallBehaviour))).gameObject;
		go.GetComponent<BallBehaviour>().disableInput();
		go.GetComponent<Rigidbody>().isKinematic = true;
	}
}
