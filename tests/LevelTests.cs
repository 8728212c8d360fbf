/*
 * Rolls the ball at full tilt through the level's triggers, which Scenes places at z 2, 6, 10, 14
 * and 20 with radius 1, and checks score, timer, music, spawned particles and drawn screens after
 * set numbers of frames. Engine fires a trigger when the ball's centre first comes within 1 unit
 * of it, so the ball reaches them at z 1, 5, 9, 13 and 19.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play {
	[Fact]
	public void starsAddPointsAndTimeWithAPopAndGo() {
		GameController gc = Scenes.level();
		Input.acceleration = Scenes.flatTilt;
		Material star = GameObject.Find("Star").GetComponent<Renderer>().material;
		Material timeStar = GameObject.Find("TimeStar").GetComponent<Renderer>().material;
		Engine.Frame();
		Vector2 starFrame = star.GetTextureOffset("_MainTex"), timeStarFrame = timeStar.GetTextureOffset("_MainTex");
		Engine.Frames(3);
		Assert.NotEqual(starFrame, star.GetTextureOffset("_MainTex"));
		Assert.NotEqual(timeStarFrame, timeStar.GetTextureOffset("_MainTex"));
		Assert.Equal(0.25f, timeStar.GetTextureScale("_MainTex").x);
		// Two digit groups are expected, 0 then 30, because hud starts a new group wherever a
		// glyph does not begin where the previous one ended.
		Assert.Equal(new[] { "0", "30" }, Scenes.hud());
		
		Engine.Frames(50);
		Assert.Equal("10", Scenes.hud()[0]);
		Assert.Equal(1, heard("pop"));
		Assert.Equal(MusicPlayer.volume, AudioSource.played.Find(p => p.clip.name == "pop").volume);
		Assert.NotNull(GameObject.Find("PopParticles(Clone)"));
		Engine.Frames(20);
		Assert.Equal("20", Scenes.hud()[0]);
		Assert.Null(GameObject.Find("Star"));
		
		float seconds = gc.secondsLeft;
		Engine.Frames(10);
		// The range fits 10 seconds added less the 0.2 that ten 0.02-second frames take.
		Assert.InRange(gc.secondsLeft - seconds, 9.7f, 9.9f);
		Assert.Equal(1, heard("timePop"));
		Assert.NotNull(GameObject.Find("TimePopParticles(Clone)"));
		Assert.Null(GameObject.Find("TimeStar"));
		Assert.Equal(((int) gc.secondsLeft).ToString(), Scenes.hud()[1]);
	}
	
	[Fact]
	public void tutorialStarsStopTimeAndShowTheirHelpUntilATapThenFadeAndAward() {
		GameController gc = Scenes.level();
		TutorialStar star = Scenes.sphere("TutorialStar", new Vector3(0f, 0f, 4f), 1f, true).AddComponent<TutorialStar>();
		TutorialTimeStar timeStar = Scenes.sphere("TutorialTimeStar", new Vector3(0f, 0f, 12f), 1f, true).AddComponent<TutorialTimeStar>();
		star.helpText = Scenes.texture("starHelp");
		timeStar.helpText = Scenes.texture("timeHelp");
		foreach (MonoBehaviour s in new MonoBehaviour[] { star, timeStar }) {
			s.gameObject.AddComponent<MeshRenderer>();
		}
		// Start runs only in the next Engine.Frame, so fields set now are in place before the new
		// stars start.
		star.popParticles = timeStar.popParticles = Scenes.prefab("PopParticles");
		star.popSound = timeStar.popSound = Scenes.clip("pop");
		star.gray = timeStar.gray = Scenes.texture("gray");
		Input.acceleration = Scenes.flatTilt;
		
		Engine.Frames(60);
		Assert.Equal(0f, Time.timeScale);
		Vector3 at = ball.position;
		float seconds = gc.secondsLeft;
		Engine.Frames(20);
		// With timeScale 0, Engine.Frame skips FixedUpdate and physics, which leaves the ball
		// where it stopped.
		Assert.True(shows("starHelp") && at.Equals(ball.position) && seconds == gc.secondsLeft);
		Scenes.tapAt(512f, 384f);
		Engine.Frames(20);
		Assert.Contains(GUI.drawn, e => e.text == "starHelp" && e.color.a < 0.6f);
		Assert.Equal("0", Scenes.hud()[0]);
		Engine.Frames(25);
		Assert.False(shows("starHelp"));
		Assert.Equal("10", Scenes.hud()[0]);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("TutorialStar"));
		
		Engine.Frames(50);
		Assert.True(shows("timeHelp") && Time.timeScale == 0f);
		seconds = gc.secondsLeft;
		Scenes.tapAt(512f, 384f);
		Engine.Frames(45);
		// The range allows 10 seconds added less at most 0.2 counted down within these 45 frames.
		Assert.InRange(gc.secondsLeft - seconds, 9.8f, 10f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("TutorialTimeStar"));
	}
	
	[Fact]
	public void theStartTriggerRunsTheTimerAndMusicAndTheWinTriggerStopsItWithTheVictoryScreen() {
		DataAdapter.setVolumeLevel(0.5f);
		GameController gc = Scenes.level();
		Input.acceleration = Scenes.flatTilt;
		AudioSource music = Camera.main.audio;
		Engine.Frames(20);
		Assert.True(music.clip.name == "drumroll" && music.loop && music.isPlaying && music.volume == 0.0625f);
		// These assertions place the start trigger's firing, at z 1, between frames 20 and 30.
		Assert.Equal(30f, gc.secondsLeft);
		Engine.Frames(10);
		Assert.True(music.clip.name == "music" && music.loop && music.isPlaying);
		Assert.True(gc.secondsLeft < 30f);
		Assert.Null(GameObject.Find("StartTrigger"));
		
		Engine.Frames(80);
		Assert.True(shows("victoryPopup") && heard("winSound") == 1);
		Assert.Equal(0.0625f, AudioSource.played.Find(p => p.clip.name == "winSound").volume);
		Assert.NotNull(GameObject.Find("WinParticles(Clone)"));
		float seconds = gc.secondsLeft;
		Vector3 v = ball.GetComponent<Rigidbody>().velocity;
		Engine.Frames(20);
		Assert.Equal(seconds, gc.secondsLeft);
		Assert.Equal(v, ball.GetComponent<Rigidbody>().velocity);
		Scenes.tapAt(540f, 540f);
		// LoadLevel only records the name asked for, so the scene is still this one.
		Assert.Equal("MainMenu", Application.loadedLevelName);
		
		gc = Scenes.level();
		gc.secondsLeft = 0.5f;
		Input.acceleration = Scenes.flatTilt;
		Engine.Frames(70);
		// Seventy frames are 1.4 seconds, more than the 0.5 left once the timer starts, and the
		// timer must then read exactly 0, not below it.
		Assert.Equal(0f, gc.secondsLeft);
	}
	
	[Fact]
	public void aLossTriggerShowsTheCrashScreenAndFreezesTheBallUnlessLossCollidersAreDisabled() {
		foreach (bool disabled in new[] { false, true }) {
			// Each pass rebuilds the scene through NewScene, so the second starts with fresh
			// objects and input.
			GameController gc = Scenes.level();
			gc.lossCollidersDisabled = disabled;
			// This pit at z 4 fires when the ball reaches z 3.
			Scenes.sphere("Pit", new Vector3(0f, 0f, 4f), 1f, true).AddComponent<EndGame>();
			Input.acceleration = Scenes.flatTilt;
			Engine.Frames(60);
			Vector3 at = ball.position;
			float seconds = gc.secondsLeft;
			Engine.Frames(10);
			Assert.Equal(!disabled, shows("crashPopup"));
			Assert.Equal(!disabled, ball.GetComponent<Rigidbody>().isKinematic);
			Assert.Equal(!disabled, at.Equals(ball.position) && seconds == gc.secondsLeft);
		}
	}
}
