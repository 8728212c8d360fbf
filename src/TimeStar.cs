/*
 * The same spinning, camera-facing collectible as Star, but on contact it adds 10 to the level
 * timer through GameController instead of adding points.
 */
using UnityEngine;
using System.Collections;

public class TimeStar : MonoBehaviour {
	
	public GameObject popParticles;
	public AudioClip popSound;
	int frame;
	
	public virtual void Start() {
		StartCoroutine(animateSpin());
		renderer.material.SetTextureScale("_MainTex", new Vector2(0.25f, 0.25f));
		
		// Random.value can reach 1, so the starting frame is 0 to 15 inclusive.
		frame = (int) (Random.value * 15);
	}
	
	public virtual void Update() {
		gameObject.transform.LookAt(Camera.main.transform.position, Vector3.up);
	}
	
	IEnumerator animateSpin() {
		while (true) {
			yield return new WaitForSeconds(0.06f);
			advanceFrame();
		}
	}
	
	void advanceFrame() {
		frame++;
		if (frame > 15) {
			frame = 0;
		}
		
		// Frame 13 gives x = 1 * 0.25 = 0.25 and y = 1 - 3 * 0.25 = 0.25, its cell in the 4x4
		// grid.
		float x = (frame % 4) * 0.25f;
		float y = 1 - (frame / 4) * 0.25f;
		
		renderer.material.SetTextureOffset("_MainTex", new Vector2(x, y));
	}
	
	void OnTriggerEnter (Collider other) {
		Camera.main.GetComponent<GameController>().addTime(10);
		
		Instantiate(popParticles, transform.position, transform.rotation);
		AudioSource.PlayClipAtPoint(popSound, Camera.main.transform.position, MusicPlayer.volume);
		Destroy(gameObject);
	}
}
