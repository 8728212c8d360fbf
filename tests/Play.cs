using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's scene, time and input are shared: each test starts from no saved progress and plays its scene from there.
public class Play {
	// held so that the tilt neither rolls the ball forward nor back, once Start has kept the default tilt limits
	public static readonly Vector3 steadyTilt = new Vector3(Mathf.Sin(-2.675f), 0f, Mathf.Cos(-2.675f));
	
	public Play() {
		PlayerPrefs.DeleteAll();
		// A fixed seed, so whatever the scripts draw from Random repeats on every run.
		Random.InitState(7);
	}
	
	/// <summary>
	/// Found anew on each use, so it follows whichever scene is loaded.
	/// </summary>
	public static Transform ball { get { return GameObject.Find("Ball").transform; } }
	public static Transform cam { get { return Camera.main.transform; } }
	
	public static int heard(string clip) {
		return AudioSource.played.FindAll(p => p.clip.name == clip).Count;
	}
	
	public static bool shows(string text) {
		return GUI.drawn.Exists(e => e.text == text);
	}
	
	public static string texture(string objectName) {
		return GameObject.Find(objectName).GetComponent<Renderer>().material.GetTexture("_MainTex").name;
	}
	
	// the player's ball carried into a target and out again
	public static void bump(GameObject target) {
		// Kinematic, so physics cannot move the ball between the two placements.
		ball.GetComponent<Rigidbody>().isKinematic = true;
		ball.position = target.transform.position;
		Engine.Frame();
		// Taken well away and given a frame, so the target sees the ball leave and the next bump
		// enters afresh.
		ball.position = new Vector3(0f, 0f, -50f);
		Engine.Frame();
	}
	
	// an actuator that moves one unit along x each time it is actuated, so its x counts the actuations
	public static ClampedMultiSlideActuator counter(string name) {
		ClampedMultiSlideActuator c = Scenes.place(name, new Vector3(0f, -20f, 0f)).AddComponent<ClampedMultiSlideActuator>();
		c.target = c.transform;
		c.slideLength = 1f;
		c.duration = 0.01f;
		c.min = -100f;
		c.max = 100f;
		return c;
	}
}
