// Does the Unity editor's part: builds the game's scenes from its real classes, with blank placeholder art and sounds,
// and reads what a player sees on them.
using UnityEngine;
using System;
using System.Collections.Generic;

public class Scenes {
	// the phone lying flat, screen up: the ball rolls forward at full tilt
	public static readonly Vector3 flatTilt = new Vector3(0f, 0f, -1f);
	
	public static Texture2D texture(string name) {
		Texture2D t = new Texture2D(1, 1);
		t.name = name;
		return t;
	}
	
	public static AudioClip clip(string name) {
		AudioClip c = new AudioClip();
		c.name = name;
		return c;
	}
	
	public static GameObject place(string name, Vector3 position) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go;
	}
	
	// a trigger, or a bumper when isTrigger is false
	public static GameObject sphere(string name, Vector3 position, float radius, bool isTrigger) {
		GameObject go = place(name, position);
		SphereCollider sc = go.AddComponent<SphereCollider>();
		sc.radius = radius;
		sc.isTrigger = isTrigger;
		return go;
	}
	
	public static GameObject prefab(string name) {
		GameObject go = Engine.Prefab(name);
		go.AddComponent<ParticleEmitter>();
		return go;
	}
	
	public static GUISkin skin() {
		GUISkin s = new GUISkin();
		s.customStyles = new GUIStyle[] { new GUIStyle(), new GUIStyle(), new GUIStyle(), new GUIStyle() };
		return s;
	}
	
	// the camera behind the ball, the clown on it, and along its way the start trigger, two stars, a time star and the win trigger
	public static GameController level() {
		Engine.NewScene();
		GameObject cam = place("Main Camera", new Vector3(0f, 5f, -6f));
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		GameController gc = cam.AddComponent<GameController>();
		gc.secondsLeft = 30f;
		gc.fontTexture = texture("circusDigits");
		gc.victoryPopup = texture("victoryPopup");
		gc.crashPopup = texture("crashPopup");
		MusicPlayer music = cam.AddComponent<MusicPlayer>();
		music.drumroll = clip("drumroll");
		music.music = clip("music");
		
		GameObject ball = place("Ball", Vector3.zero);
		ball.AddComponent<Rigidbody>().mass = 10f;
		ball.AddComponent<SphereCollider>();
		BallBehaviour bb = ball.AddComponent<BallBehaviour>();
		bb.buttonClick = clip("buttonClick");
		bb.guiSkin = skin();
		bb.pauseButton = texture("pauseButton");
		bb.pivotButton = texture("pivotButton");
		bb.pivotButtonHilight = texture("pivotButtonHilight");
		bb.gray = texture("gray");
		bb.blankPopup = texture("blankPopup");
		bb.bumpClips = new AudioClip[] { clip("bump") };
		
		GameObject clownObject = place("Clown", new Vector3(0f, 1.5f, 0f));
		clownObject.AddComponent<MeshRenderer>();
		WalkingClown clown = clownObject.AddComponent<WalkingClown>();
		clown.clownWalkA = texture("clownWalkA");
		clown.clownWalkB = texture("clownWalkB");
		clown.clownWalkC = texture("clownWalkC");
		clown.clownWalkD = texture("clownWalkD");
		clown.slideWhistleDown = clip("slideWhistleDown");
		clown.slideWhistleUp = clip("slideWhistleUp");
		GameObject flattened = Engine.Prefab("FlattenedClown");
		flattened.AddComponent<MeshRenderer>();
		clown.flattenedClownPrefab = flattened.transform;
		
		place("MaxSpeedParticles", Vector3.zero).AddComponent<ParticleEmitter>();
		
		sphere("StartTrigger", new Vector3(0f, 0f, 2f), 1f, true).AddComponent<StartTrigger>();
		GameObject pop = prefab("PopParticles");
		foreach (float z in new float[] { 6f, 10f }) {
			Star star = sphere("Star", new Vector3(0f, 0f, z), 1f, true).AddComponent<Star>();
			star.gameObject.AddComponent<MeshRenderer>();
			star.popParticles = pop;
			star.popSound = clip("pop");
		}
		TimeStar timeStar = sphere("TimeStar", new Vector3(0f, 0f, 14f), 1f, true).AddComponent<TimeStar>();
		timeStar.gameObject.AddComponent<MeshRenderer>();
		timeStar.popParticles = prefab("TimePopParticles");
		timeStar.popSound = clip("timePop");
		WinTrigger win = sphere("WinTrigger", new Vector3(0f, 0f, 20f), 1f, true).AddComponent<WinTrigger>();
		win.winParticles = prefab("WinParticles");
		win.winSound = clip("winSound");
		return gc;
	}
	
	public static PurchaseMenu purchaseMenu() {
		Engine.NewScene();
		GameObject cam = place("Main Camera", Vector3.zero);
		cam.AddComponent<Camera>();
		PurchaseMenu menu = cam.AddComponent<PurchaseMenu>();
		menu.buttonClick = clip("buttonClick");
		menu.skin = skin();
		menu.bg = texture("bg");
		menu.downloadFullButton = texture("downloadFullButton");
		menu.unlockLevelsButton = texture("unlockLevelsButton");
		menu.buy100PeanutsButton = texture("buy100PeanutsButton");
		menu.buy250PeanutsButton = texture("buy250PeanutsButton");
		menu.freePeanutsButton = texture("freePeanutsButton");
		menu.circusPeanut = texture("circusPeanut");
		return menu;
	}
	
	// a tap at a point of the 1024x768 layout the scripts draw in, origin top-left, and the frame that sees it
	public static void tapAt(float x, float y) {
		Input.Tap(x * Screen.width / 1024f, Screen.height - y * Screen.height / 768f);
		Engine.Frame();
	}
	
	// the numbers drawn in the bitmap digits, read back from the place of each glyph in the font texture
	public static List<string> hud() {
		BitmapFont font = new RedYellowCircusFont(null);
		List<string> numbers = new List<string>();
		float end = 0f;
		foreach (GUIEntry e in GUI.drawn) {
			if (e.kind == "graphics") {
				if (numbers.Count == 0 || Math.Abs(e.rect.x - end) > 0.01f) {
					numbers.Add("");
				}
				foreach (char c in "0123456789") {
					if (font.getChar(c).extRect.Equals(e.source)) {
						numbers[numbers.Count - 1] += c;
					}
				}
				end = e.rect.x + e.rect.width;
			}
		}
		return numbers;
	}
	
	// the textures, labels and [buttons] drawn besides the digits
	public static string screen() {
		List<string> seen = new List<string>();
		foreach (GUIEntry e in GUI.drawn) {
			if (e.kind != "graphics") {
				seen.Add(e.kind == "button" ? "[" + e.text + "]" : e.text);
			}
		}
		return string.Join(", ", seen);
	}
}
