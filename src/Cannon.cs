/*
 * A component holding two Transform fields and no methods.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {
	public Transform target;
	public Transform viewShotFrom;
}
