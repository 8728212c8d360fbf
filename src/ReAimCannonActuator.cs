/*
 * Points a cannon at a new target, optionally moves the spot its shot is watched from, switches
 * off every listed bump target and plays an optional aiming sound.
 */
using UnityEngine;

public class ReAimCannonActuator : MonoBehaviour {

	public Transform newTarget;
	public Cannon cannon;
	public Transform newWatchFrom;
	public BumpTarget[] resetBumpTargets;
	public AudioClip aimingClicks;
	public float displayCannonRotation;
	
	public void actuate() {
		cannon.target = newTarget;
		if (newWatchFrom != null) {
			cannon.viewShotFrom = newWatchFrom;
		}
		
		for (int i = 0; i < resetBumpTargets.Length; i++) {
			resetBumpTargets[i].switchOff ();
		}
		
		if (aimingClicks != null) {
			AudioSource.PlayClipAtPoint (aimingClicks, Camera.main.transform.position);
		}
		
		// rotate the cannon
		cannon.gameObject.AddComponent<RotateInTime>();
		RotateInTime rot = cannon.gameObject.GetComponent<RotateInTime> ();
		rot.startRotating (displayCannonRotation, 3.0f);
	}
}
