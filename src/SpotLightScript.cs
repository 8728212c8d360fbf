/*
 * Sweeps a light's aim point around a square 10 units across, centred 10 units below the light, at
 * random speeds, keeping the light's up direction toward the main camera.
 */
using UnityEngine;

public class SpotLightScript : MonoBehaviour {
	public Vector3 pointAt;
	public float xDelta;
	public float zDelta;
	
	float sweepSize = 5;

	// Use this for initialization
	void Start () {
		// Inspector values for pointAt and both deltas are replaced here; speeds start at 0.7 to
		// 0.9 units per second with a random sign.
		pointAt = transform.position + new Vector3(0.0f, -10.0f, 0.0f);
		xDelta = Random.Range (0.7f, 0.9f);
		zDelta = Random.Range (0.7f, 0.9f);
		
		if (Random.value > 0.5f) { xDelta *= -1.0f; }
		if (Random.value > 0.5f) { zDelta *= -1.0f; }
	}
	
	// Update is called once per frame
	void Update () {
		pointAt.x += xDelta * Time.deltaTime;
		pointAt.z += zDelta * Time.deltaTime;
		// Past 5 units on either side, the speed is re-rolled at 0.5 to 0.9 pointing back, so the
		// point overshoots slightly before turning.
		if (pointAt.x < transform.position.x - sweepSize) {
			xDelta = Random.Range(0.5f, 0.9f);
		} else if (pointAt.x > transform.position.x + sweepSize) {
			xDelta = -Random.Range(0.5f, 0.9f);
		}
		if (pointAt.z < transform.position.z - sweepSize) {
			zDelta = Random.Range(0.5f, 0.9f);
		} else if (pointAt.z > transform.position.z + sweepSize) {
			zDelta = -Random.Range(0.5f, 0.9f);
		}
		
		Vector3 up = Camera.main.transform.position - transform.position;
		transform.LookAt (pointAt, up);
	}
}
