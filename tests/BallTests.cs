/*
 * Drives the level Scenes builds with a tilt, held arrow keys or taps, and checks where the ball
 * and camera go, what is drawn and which clips play. Each test starts with Scenes.level, whose
 * Engine.NewScene empties the scene, input, drawn GUI and played-sound list; PlayerPrefs are not
 * cleared there.
 */
using UnityEngine;
using Xunit;

public class BallTests : Play {
	[Fact]
	public void tiltRollsTheBallAwayFromTheCameraWhichFollowsAtItsDistanceAndHeight() {
		Scenes.level();
		Input.acceleration = Scenes.flatTilt;
		ParticleEmitter speed = GameObject.Find("MaxSpeedParticles").GetComponent<ParticleEmitter>();
		Engine.Frames(5);
		Assert.False(speed.emit);
		// Forty-five frames are 0.9 seconds; by then the ball must be past z 3, beyond the start
		// trigger centred at z 2.
		Engine.Frames(40);
		Vector3 toCam = cam.position - ball.position;
		Assert.True(ball.position.z > 3f);
		Assert.Equal(0f, ball.position.x, 3);
		// The camera began 6 units behind and 5 above the ball; the range lets it trail by up to
		// another half unit while following.
		Assert.InRange(toCam.z, -6.5f, -6f);
		Assert.Equal(5f, toCam.y, 3);
		Assert.True(speed.emit);
		
		Vector3 stays = cam.position;
		ball.GetComponent<BallBehaviour>().setFollowType(BallBehaviour.CameraFollowType.none);
		Engine.Frames(10);
		Assert.Equal(stays, cam.position);
	}
	
	[Fact]
	public void arrowKeysRollTheBallRelativeToTheCamera() {
		Scenes.level();
		// With the camera at x 6 looking toward the ball at the origin, away from it is -x and its
		// left is -z, which the first assertion checks.
		cam.position = new Vector3(6f, 5f, 0f);
		Engine.Frames(2);
		Input.acceleration = steadyTilt;
		Input.SetKey(KeyCode.UpArrow, true);
		Input.SetKey(KeyCode.LeftArrow, true);
		Engine.Frames(20);
		Vector3 v = ball.GetComponent<Rigidbody>().velocity;
		Assert.True(v.x < -1f && v.z < -1f, "away from the camera and to its left");
		Input.SetKey(KeyCode.UpArrow, false);
		Input.SetKey(KeyCode.LeftArrow, false);
		Input.SetKey(KeyCode.DownArrow, true);
		Input.SetKey(KeyCode.RightArrow, true);
		Engine.Frames(40);
		v = ball.GetComponent<Rigidbody>().velocity;
		Assert.True(v.x > 1f && v.z > 1f, "toward the camera and to its right");
	}
	
	[Fact]
	public void thePivotButtonSwingsTheCameraBehindTheBallsTravel() {
		Scenes.level();
		Engine.Frames(2);
		Input.acceleration = steadyTilt;
		Input.SetKey(KeyCode.LeftArrow, true);
		Engine.Frames(30);
		Assert.True(behind() < 0.5f);
		Input.SetKey(KeyCode.LeftArrow, false);
		// The point (1000, 740) in the top-left 1024x768 layout is the bottom-right corner, screen
		// y 28 after tapAt's flip.
		Scenes.tapAt(1000f, 740f);
		Assert.Equal(1, heard("buttonClick"));
		Engine.Frames(30);
		Assert.True(behind() > 0.99f);
	}
	
	// 1 when the camera is straight behind the ball's travel
	static float behind() {
		Vector3 toCam = cam.position - ball.position, v = ball.GetComponent<Rigidbody>().velocity;
		// The negated dot product of the horizontal camera offset and velocity, over both lengths:
		// offset (0, -6) and velocity (0, 2) give 12 / 6 / 2 = 1; with no horizontal velocity the
		// result is NaN, and both comparisons with it are false.
		return -(toCam.x * v.x + toCam.z * v.z) / new Vector2(toCam.x, toCam.z).magnitude / new Vector2(v.x, v.z).magnitude;
	}
	
	[Fact]
	public void rollingTowardTheCameraPivotsByItselfWhenAutoPivotIsSavedElseThePivotButtonPulses() {
		DataAdapter.setAutoPivot(true);
		Scenes.level();
		Engine.Frames(90);
		Assert.True(cam.position.z > ball.position.z);
		
		DataAdapter.setAutoPivot(false);
		Scenes.level();
		Engine.Frames(50);
		Assert.Contains(GUI.drawn, e => e.text == "pivotButtonHilight" && e.color.a == 0f);
		Engine.Frames(40);
		Assert.True(cam.position.z < ball.position.z);
		Assert.Contains(GUI.drawn, e => e.text == "pivotButtonHilight" && e.color.a > 0f);
	}
	
	[Fact]
	public void pauseStopsTheTimerAndFreezesTheBallUntilResumeAndQuitLoadsTheMainMenu() {
		GameController gc = Scenes.level();
		Input.acceleration = Scenes.flatTilt;
		Rigidbody rb = ball.GetComponent<Rigidbody>();
		Scenes.tapAt(40f, 740f);
		Assert.False(shows("Resume"));
		Engine.Frames(40);
		Vector3 v = rb.velocity;
		Scenes.tapAt(40f, 740f);
		// The stub's isKinematic setter zeroes the velocity, so v, read before the pause, is what
		// the velocity after resuming is checked against.
		Assert.True(shows("Resume") && shows("Quit") && rb.isKinematic);
		float seconds = gc.secondsLeft;
		Vector3 at = ball.position;
		Engine.Frames(50);
		Assert.Equal(seconds, gc.secondsLeft);
		Assert.Equal(at, ball.position);
		Scenes.tapAt(540f, 352f);
		Assert.False(rb.isKinematic);
		Assert.InRange(rb.velocity.z, v.z, v.z + 0.5f);
		Engine.Frames(5);
		Assert.True(gc.secondsLeft < seconds && ball.position.z > at.z && !shows("Resume"));
		Scenes.tapAt(40f, 740f);
		Scenes.tapAt(540f, 490f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
	
	[Fact]
	public void aHardBumpSoundsAndNotAgainWithinOneAndAHalfSeconds() {
		Scenes.level();
		// These solid spheres have no Rigidbody, so the relative velocity sent is the ball's own,
		// and as Engine pushes nothing back the ball rolls through each, entering them at z 15,
		// 16.5 and 59.
		Scenes.sphere("Bumper", new Vector3(0f, 0f, 16f), 1f, false);
		Scenes.sphere("Bumper", new Vector3(0f, 0f, 17.5f), 1f, false);
		Scenes.sphere("Bumper", new Vector3(0f, 0f, 60f), 1f, false);
		Input.acceleration = Scenes.flatTilt;
		Engine.Frames(110);
		Assert.Equal(1, heard("bump"));
		Assert.Equal(MusicPlayer.volume, AudioSource.played.Find(p => p.clip.name == "bump").volume);
		Engine.Frames(110);
		Assert.Equal(2, heard("bump"));
	}
	
	[Fact]
	public void theClownFacesAndStepsWithTheBallAndDucksIntoTheFlattenedClown() {
		Scenes.level();
		Input.acceleration = Scenes.flatTilt;
		Engine.Frames(30);
		Renderer clown = GameObject.Find("Clown").GetComponent<Renderer>();
		Assert.Equal("clownWalkA", texture("Clown"));
		Vector2 step = clown.material.GetTextureOffset("_MainTex");
		Engine.Frame();
		Assert.NotEqual(step, clown.material.GetTextureOffset("_MainTex"));
		Assert.Equal(ball.position.x, clown.transform.position.x, 3);
		Assert.Equal(ball.position.y + 1.5f, clown.transform.position.y);
		
		WalkingClown walker = clown.GetComponent<WalkingClown>();
		// The copy of the FlattenedClown prefab, which Engine.Prefab keeps out of the scene, is
		// found by its clone name.
		Renderer flattened = GameObject.Find("FlattenedClown(Clone)").GetComponent<Renderer>();
		walker.duck();
		Assert.True(!clown.enabled && flattened.enabled && heard("slideWhistleDown") == 1);
		Engine.Frames(5);
		Assert.Equal(ball.position.z, flattened.transform.position.z);
		walker.unDuck();
		Assert.True(clown.enabled && !flattened.enabled && heard("slideWhistleUp") == 1);
		
		Scenes.level();
		Engine.Frames(30);
		Assert.Equal("clownWalkC", texture("Clown"));
	}
}
