/*
 * Moves the object from wherever it is to a fixed position over a set duration when actuated.
 */
using UnityEngine;

public class SlideActuator : MonoBehaviour 
{
	public Vector3 targetPosition;
	public float duration;
	Vector3 startPosition;
	float startTime;
	bool sliding;
	
	void FixedUpdate () {
	    if (sliding) {
			if (Time.time > startTime + duration) {
				sliding = false;
				gameObject.transform.position = targetPosition;
			} else {
				// Vector3.Slerp blends direction and length about the world origin, so the path is
				// an arc rather than a straight line.
				gameObject.transform.position = Vector3.Slerp (startPosition, targetPosition, (Time.time - startTime) / duration);
			}
		}
	}
	
	/// <summary>
	/// Each call restarts the slide from the current position.
	/// </summary>
	public void actuate () {
		startPosition = gameObject.transform.position;
		sliding = true;
		startTime = Time.time;
	}
}
