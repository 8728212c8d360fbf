/*
 * Tells its actuator once, on its first collision or on actuatePermanent: it sends actuate, or
 * trigger with its color when one is set. switchOff rearms it unless it was made permanent.
 */
using UnityEngine;

public class BumpTarget : MonoBehaviour {
	public MonoBehaviour actuator;
	public string color;
	
	private bool switchedOn = false;
	private bool permanent = false;
	
	void OnCollisionEnter(Collision collision) {
		switchOn();
	}
	
	public void switchOff() {
		if (!permanent) {
			switchedOn = false;
		}
	}
	
	public void actuatePermanent() {
		switchOn();
		permanent = true;
	}
	
	private void switchOn() {
		if (!switchedOn) {
			switchedOn = true;
			if (actuator != null) {
				if (string.IsNullOrEmpty(color)) {
					actuator.SendMessage("actuate");
				} else {
					actuator.SendMessage("trigger", color);
				}
			}
		}
	}
}
