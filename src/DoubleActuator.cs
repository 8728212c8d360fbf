/*
 * Forwards one actuate call to up to two behaviours by SendMessage, skipping any that are unset.
 */
using UnityEngine;

public class DoubleActuator : MonoBehaviour {
	public MonoBehaviour actuator1;
	public MonoBehaviour actuator2;
	
	public void actuate() {
		if (actuator1 != null) {
			actuator1.SendMessage("actuate");
		}
		if (actuator2 != null) {
			actuator2.SendMessage("actuate");
		}
	}
}
