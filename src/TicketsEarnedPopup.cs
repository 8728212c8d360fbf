/*
 * Shows a full-screen gray overlay with a ticket count, starting half a second after
 * setTicketsAwarded is called and lasting three seconds, then sets finished.
 */
using UnityEngine;
using System.Collections;

public class TicketsEarnedPopup : MonoBehaviour {

	public Texture2D ticketsEarnedPopup;
	public Texture2D gray;
	
	public Font numberFont;
	private GUIStyle textStyle;
	
	bool triggered = false;
	public bool finished = false;
	int ticketsAwarded;
	
	// Use this for initialization
	void Start () {
		// Built in Start, so the number is drawn in numberFont, white and right-aligned within its
		// 260-unit label box.
		textStyle = new GUIStyle();
		textStyle.font = numberFont;
		textStyle.normal.textColor = Color.white;
		textStyle.alignment = TextAnchor.MiddleRight;
	}
	
	public void setTicketsAwarded(int tickets) {
		ticketsAwarded =  tickets;
		// Started by name; each call starts another coroutine, and the earliest to finish clears
		// triggered.
		StartCoroutine("showPopup");
	}
	
	public IEnumerator showPopup() {
		yield return new WaitForSeconds(0.5f); // wait half a second before showing the popup
	
		triggered = true;
		
		yield return new WaitForSeconds(3.0f); // pop up and show stuff for a bit
		
		finished = true;
		triggered = false;
	}
	
	public void OnGUI() {
		if (triggered) {
			// The same 1024x768 layout scaling as the store screen, applied only while the popup
			// shows.
			GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3 (Screen.width/1024f, Screen.height/768f, 1f));
			// background
			GUI.DrawTexture (new Rect(0, 0, 1024, 768), gray);
			GUI.DrawTexture (new Rect(148, 150, 728, 480), ticketsEarnedPopup);
			
			GUI.Label (new Rect(210, 345, 260, 150), "" + ticketsAwarded, textStyle);
		}
	}
}
