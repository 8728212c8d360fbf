/*
 * A Star that pauses the game on contact to show a help image over a gray backdrop, then fades it
 * out after a mouse release before paying points like a normal star.
 */
using UnityEngine;

public class TutorialStar : Star {
	
	const int fadeSteps = 40;
	
	public Texture2D helpText;
	public Texture2D gray;
	
	bool triggered = false;
	float drawWidth, drawHeight;
	float xOffset, yOffset;
	
	// Fade-out stuff
	bool fadeOutMode;
	int fadeStep;
	Color guiColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	public override void Start() {
		base.Start ();
		
		// The image is 80% of screen height and twice as wide, centred; on 1920x1080 that is 1728
		// by 864 at offset 96, 108.
		drawHeight = 0.8f * Screen.height;
		drawWidth = 2.0f * drawHeight;
		xOffset = (Screen.width - drawWidth) / 2;
		yOffset = (Screen.height - drawHeight) / 2;
	}
	
	void OnTriggerEnter (Collider other) {
		Camera.main.GetComponent<GameController>().setTimerRunning(false);
		
		// Time scale 0 stops physics and the base spin, which waits on scaled time, but Update and
		// OnGUI keep running, so the fade counts frames.
		Time.timeScale = 0.0f;
		
		triggered = true;
	}
	
	public override void Update () {
		base.Update ();
		
		if (triggered) {
			if (Input.GetMouseButtonUp (0)) {
				fadeOutMode = true;
			}
			if (fadeOutMode) {
				// do fade animation
				if (fadeStep > fadeSteps) {
					Camera.main.GetComponent<GameController>().addPoints(10);
					Instantiate(popParticles, transform.position, transform.rotation);
					AudioSource.PlayClipAtPoint(popSound, Camera.main.transform.position);
					Camera.main.GetComponent<GameController>().setTimerRunning(true);
					Time.timeScale = 1.0f;
					Destroy(gameObject);
				} else {
					fadeStep++;
					guiColor.a = 1.0f - (fadeStep/(float)fadeSteps);
				}
			}
		}
	}
	
	void OnGUI() {
		if (triggered) {
			if (fadeOutMode) {
				GUI.color = guiColor;
			}
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), gray);
			GUI.DrawTexture(new Rect(xOffset,yOffset, drawWidth, drawHeight), helpText);
		}
	}
}
