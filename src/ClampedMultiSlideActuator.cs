/*
 * Moves target along x by slideLength over duration seconds when actuate is called. The move is
 * refused if it would end outside min..max inclusive, or if it starts while a slide is running.
 * FixedUpdate interpolates with Slerp and snaps to the end position.
 */
using UnityEngine;

public class ClampedMultiSlideActuator : MonoBehaviour {
	public Transform target;
	public float slideLength;
	public float duration;
	public float min;
	public float max;
	
	private Vector3 startPosition;
	private Vector3 finalPosition;
	private float startTime;
	private bool sliding;
	
	private void FixedUpdate() {
		if (sliding) {
			if (Time.time > startTime + duration) {
				sliding = false;
				target.position = finalPosition;
			} else {
				target.position = Vector3.Slerp(startPosition, finalPosition, (Time.time - startTime) / duration);
			}
		}
	}
	
	public void actuate() {
		if (!sliding) {
			startPosition = target.position;
			finalPosition = startPosition + new Vector3(slideLength, 0f, 0f);
			
			if (finalPosition.x >= min && finalPosition.x <= max) {
				sliding = true;
				startTime = Time.time;
			}
		}
	}
}
