// Plays a scene as Unity would and prints what a player sees and hears: `level` (the default) or `purchase`.
using UnityEngine;
using System;
using System.Collections.Generic;

// Any run without the purchase argument plays the level.
if (args.Length > 0 && args[0] == "purchase") {
	purchase();
} else {
	level();
}

static void level() {
	Scenes.level();
	// Set once before the loop, so the same full tilt holds for every frame.
	Input.acceleration = Scenes.flatTilt;
	Transform ball = GameObject.Find("Ball").transform;
	Renderer clown = GameObject.Find("Clown").GetComponent<Renderer>();
	string shown = "";
	int heard = 0;
	// A line prints only when the HUD text changes, so frames where nothing changes stay silent.
	for (int frame = 0; frame < 150; frame++) {
		Engine.Frame();
		List<string> hud = Scenes.hud();
		string now = "points " + hud[0] + ", seconds left " + hud[1] + ", clown " + clown.material.GetTexture("_MainTex").name;
		if (now != shown) {
			Console.WriteLine(Time.time.ToString("0.00") + "s, ball at z " + ball.position.z.ToString("0.0") + ": " + now);
			shown = now;
		}
		// heard carries over between frames, so each recorded sound is printed once, in the frame
		// it was played.
		for (; heard < AudioSource.played.Count; heard++) {
			Console.WriteLine(Time.time.ToString("0.00") + "s, sound: " + AudioSource.played[heard].clip.name + " at volume " + AudioSource.played[heard].volume.ToString("0.00"));
		}
	}
	Console.WriteLine("screen: " + Scenes.screen());
}

static void purchase() {
	Scenes.purchaseMenu();
	Engine.Frame();
	Console.WriteLine("menu: " + Scenes.screen());
	Console.WriteLine("tap: buy 100 peanuts");
	// Points are in the 1024x768 layout the menu draws in, and tapAt runs the one frame that sees
	// the tap.
	Scenes.tapAt(526f, 300f);
	Console.WriteLine("tap: free peanuts");
	Scenes.tapAt(526f, 650f);
	// Gives what the taps started 300 frames to run before the menu is read again.
	Engine.Frames(300);
	Console.WriteLine("menu: " + Scenes.screen());
	Console.WriteLine("tap: back");
	Scenes.tapAt(100f, 636f);
	Console.WriteLine("level asked for: " + Application.loadedLevelName);
}
