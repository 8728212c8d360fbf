/*
 * Turns the object about the vertical axis by a relative angle over a given time, then removes
 * itself so another one can be added for the next turn.
 */
using UnityEngine;

public class RotateInTime : MonoBehaviour 
{
	bool started;
	Vector3 vertAxis = new Vector3(0,1,0);
	float theta;
	float duration;
	float startTime;
	float endTime;

	Quaternion startRotation;
	Quaternion qTargetRotation;
	
	
	void FixedUpdate () {
	    if (started) {
			if (Time.time < endTime) {
				gameObject.transform.rotation = Quaternion.Slerp (startRotation, qTargetRotation, (Time.time - startTime) / duration);
			} else {
				gameObject.transform.rotation = qTargetRotation;
				started = false;
				
				Destroy (this);
			}
		}
	}
	
	public void startRotating(float theta, float seconds) {
		this.theta = theta;
		this.duration = seconds;
		started = true;
		startTime = Time.time;
		endTime = startTime + seconds;
		
		// Target yaw is current yaw plus theta, so 90 from a yaw of 30 aims at 120; any x or z
		// tilt is dropped, and Slerp takes the shorter way round.
		qTargetRotation = Quaternion.Euler(new Vector3(0, theta + this.transform.rotation.eulerAngles.y, 0));
		
		startRotation = gameObject.transform.rotation;
	}
}
