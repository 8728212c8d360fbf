/*
 * Keeps the level's points, countdown and outcome, which other scripts set through its public
 * methods, and draws them in each OnGUI. Points appear top left and whole seconds top right in a
 * bitmap font, with a victory or crash popup and a Main Menu button once either outcome is set.
 * The countdown runs only while the timer is on and stops at zero.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {
	public bool lossCollidersDisabled = false;
	public float secondsLeft;
	public Texture2D fontTexture;
	public Texture2D victoryPopup;
	public Texture2D crashPopup;
	
	private int points = 0;
	private bool timerRunning = false;
	private bool won = false;
	private bool crashed = false;
	private BitmapText pointsText;
	private BitmapText secondsText;
	
	void Start() {
		BitmapFont font = new RedYellowCircusFont(fontTexture);
		pointsText = new BitmapText(font, BitmapText.Align.left);
		secondsText = new BitmapText(font, BitmapText.Align.right);
		
		StartCoroutine("enableBallInput");
	}
	
	// BallBehaviour.Start turns its input off, so it is turned on once every Start has run
	IEnumerator enableBallInput() {
		yield return null;
		((BallBehaviour) FindObjectOfType(typeof(BallBehaviour))).enableInput();
	}
	
	void FixedUpdate() {
		if (timerRunning) {
			secondsLeft -= Time.deltaTime;
			if (secondsLeft < 0f) {
				secondsLeft = 0f;
			}
		}
	}
	
	public void addPoints(int p) {
		points += p;
	}
	
	public void addTime(float seconds) {
		secondsLeft += seconds;
	}
	
	public void setTimerRunning(bool running) {
		timerRunning = running;
	}
	
	public void setWon() {
		won = true;
	}
	
	public void setCrashed() {
		crashed = true;
	}
	
	void OnGUI() {
		// Scales the 1024x768 layout to the real screen, so every rect below is given in layout
		// units.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1024f, Screen.height / 768f, 1));
		
		pointsText.setText("" + points);
		pointsText.GUIDrawAt(0.02f, 0.02f);
		// The cast truncates, so 12.7 seconds left shows as 12.
		secondsText.setText("" + (int) secondsLeft);
		secondsText.GUIDrawAt(0.98f, 0.02f);
		
		// If both flags are set, won is tested first and the victory popup shows.
		if (won || crashed) {
			GUI.DrawTexture(new Rect(148f, 150f, 728f, 480f), won ? victoryPopup : crashPopup);
			if (GUI.Button(new Rect(390f, 480f, 300f, 120f), "Main Menu")) {
				Application.LoadLevel("MainMenu");
			}
		}
	}
}
