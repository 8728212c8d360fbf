/*
 * Relays an actuate call to another component as an actuatePermanent message; with no target set,
 * nothing happens.
 */
using UnityEngine;

public class PermanentActuator : MonoBehaviour {

	public MonoBehaviour actuator;
	
	public void actuate() {
		if (actuator != null) {
			actuator.SendMessage ("actuatePermanent");
		}
	}
}
