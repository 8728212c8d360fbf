/*
 * Builds small level scenes out of actuators, bump targets, a cannon, a juggler and a spotlight,
 * then checks how actuation travels from one to the next. Most tests wire bump targets to Play's
 * counter actuator, whose x position counts actuations, and hit them with Play.bump. A bump
 * carries the ball in and back out over two frames. Frames are played after actuation so that
 * timed slides and rotations can finish before positions are checked.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class PuzzleTests : Play {
	[Fact]
	public void aBumpTargetActuatesADoubleActuatorThatSlidesAndRotates() {
		Scenes.level();
		SlideActuator door = Scenes.place("Door", new Vector3(5f, 0f, 0f)).AddComponent<SlideActuator>();
		door.targetPosition = new Vector3(5f, 3f, 0f);
		door.duration = 1f;
		RotateActuator gate = Scenes.place("Gate", Vector3.zero).AddComponent<RotateActuator>();
		gate.targetRotation = new Vector3(0f, 90f, 0f);
		gate.duration = 1f;
		DoubleActuator both = Scenes.place("Switch", Vector3.zero).AddComponent<DoubleActuator>();
		both.actuator1 = door;
		both.actuator2 = gate;
		Scenes.sphere("Target", new Vector3(0f, 0f, 4f), 1f, false).AddComponent<BumpTarget>().actuator = both;
		Input.acceleration = Scenes.flatTilt;
		// The door and gate are expected to be partway through their one-second moves at 70 frames
		// and exactly at their targets by 120.
		Engine.Frames(70);
		Assert.InRange(door.transform.position.y, 0.5f, 2.5f);
		Assert.InRange(gate.transform.eulerAngles.y, 15f, 75f);
		Engine.Frames(50);
		Assert.Equal(new Vector3(5f, 3f, 0f), door.transform.position);
		Assert.Equal(90f, gate.transform.eulerAngles.y, 3);
	}
	
	[Fact]
	public void aClampedMultiSlideMovesByItsLengthAndNotPastMinOrMax() {
		Scenes.level();
		ClampedMultiSlideActuator slide = counter("Platform");
		slide.min = -1f;
		slide.max = 1.5f;
		// From 1, the next +1 would reach 2, which is past the max of 1.5. The expected value
		// stays 1, not 1.5, so a slide that would cross a limit is skipped whole. The same holds
		// at −1 on the way down.
		foreach (float expected in new[] { 1f, 1f, 0f, -1f, -1f }) {
			// The slide length is flipped to −1 once the expected value drops below the current x,
			// which happens first at the third step.
			if (expected < slide.transform.position.x) {
				slide.slideLength = -1f;
			}
			slide.actuate();
			Engine.Frames(2);
			Assert.Equal(expected, slide.transform.position.x, 3);
		}
	}
	
	[Fact]
	public void aPermanentActuatorKeepsItsBumpTargetOnThroughSwitchOffWhereAPlainOneGoesOff() {
		Scenes.level();
		ClampedMultiSlideActuator count = counter("Counter");
		GameObject plain = Scenes.sphere("Plain", new Vector3(10f, 0f, 0f), 1f, false), kept = Scenes.sphere("Kept", new Vector3(-10f, 0f, 0f), 1f, false);
		plain.AddComponent<BumpTarget>().actuator = count;
		kept.AddComponent<BumpTarget>().actuator = count;
		PermanentActuator permanent = Scenes.place("Permanent", Vector3.zero).AddComponent<PermanentActuator>();
		permanent.actuator = kept.GetComponent<BumpTarget>();
		Engine.Frame();
		permanent.actuate();
		bump(kept);
		bump(plain);
		bump(plain);
		// The kept target and the first bump of plain count, but the second bump of plain does
		// not, so the total is 2.
		Assert.Equal(2f, count.transform.position.x, 3);
		plain.GetComponent<BumpTarget>().switchOff();
		kept.GetComponent<BumpTarget>().switchOff();
		bump(kept);
		bump(plain);
		// After both targets are switched off, only the kept target counts again, which brings the
		// total to 3.
		Assert.Equal(3f, count.transform.position.x, 3);
	}
	
	[Fact]
	public void reAimingTheCannonSetsItsTargetSwitchesItsBumpTargetsOffAndTurnsItInThreeSeconds() {
		Scenes.level();
		ClampedMultiSlideActuator count = counter("Counter");
		GameObject target = Scenes.sphere("Target", new Vector3(10f, 0f, 0f), 1f, false);
		target.AddComponent<BumpTarget>().actuator = count;
		Cannon cannon = Scenes.place("Cannon", new Vector3(20f, 0f, 0f)).AddComponent<Cannon>();
		ReAimCannonActuator reAim = Scenes.place("ReAim", Vector3.zero).AddComponent<ReAimCannonActuator>();
		reAim.cannon = cannon;
		reAim.newTarget = Scenes.place("NewTarget", Vector3.zero).transform;
		reAim.newWatchFrom = Scenes.place("WatchFrom", Vector3.zero).transform;
		reAim.resetBumpTargets = new[] { target.GetComponent<BumpTarget>() };
		reAim.aimingClicks = Scenes.clip("aimingClicks");
		reAim.displayCannonRotation = 90f;
		Engine.Frame();
		bump(target);
		reAim.actuate();
		Assert.True(cannon.target == reAim.newTarget && cannon.viewShotFrom == reAim.newWatchFrom && heard("aimingClicks") == 1);
		Engine.Frames(75);
		// After 75 frames the cannon is about halfway to its 90 degrees, so this check uses
		// whole-degree precision.
		Assert.Equal(45f, cannon.transform.eulerAngles.y, 0);
		Engine.Frames(80);
		Assert.Equal(90f, cannon.transform.eulerAngles.y, 3);
		Assert.Null(cannon.GetComponent<RotateInTime>());
		bump(target);
		// The re-aim reset the target, so a second bump counts again and brings the total to 2.
		Assert.Equal(2f, count.transform.position.x, 3);
	}
	
	[Fact]
	public void theJugglingPuzzleOpensOnlyToTheOrderTheJuggledBallsShowed() {
		Scenes.level();
		GameObject prefab = Engine.Prefab("JugglingBall");
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<JuggledBall>();
		ClampedMultiSlideActuator door = counter("Door");
		JugglingColors juggler = Scenes.place("Juggler", new Vector3(0f, 5f, 40f)).AddComponent<JugglingColors>();
		juggler.jugglingBallPrefab = prefab.transform;
		juggler.actuator = door;
		juggler.blueBall = Scenes.texture("blue");
		juggler.greenBall = Scenes.texture("green");
		juggler.orangeBall = Scenes.texture("orange");
		juggler.redBall = Scenes.texture("red");
		Dictionary<string, GameObject> targets = new Dictionary<string, GameObject>();
		foreach (string color in new[] { "blue", "orange", "red", "green" }) {
			// Each target is placed using targets.Count before it is added, so the x positions are
			// 10, 13, 16 and 19.
			targets[color] = Scenes.sphere(color, new Vector3(10f + 3f * targets.Count, 0f, 0f), 1f, false);
			BumpTarget t = targets[color].AddComponent<BumpTarget>();
			t.actuator = juggler;
			t.color = color;
		}
		juggler.reset1 = targets["blue"].GetComponent<BumpTarget>();
		juggler.reset2 = targets["orange"].GetComponent<BumpTarget>();
		juggler.reset3 = targets["red"].GetComponent<BumpTarget>();
		juggler.reset4 = targets["green"].GetComponent<BumpTarget>();
		GameObject show = Scenes.sphere("Show", new Vector3(-10f, 0f, 0f), 1f, false);
		show.AddComponent<BumpTarget>().actuator = juggler;
		Engine.Frame();
		
		string[] colors = targets.Keys.ToArray();
		// Of the 256 four-color sequences, only the 24 with no repeated color are played, each
		// followed by 40 frames. None may open the door before the juggler has shown its order.
		foreach (string[] order in from a in colors from b in colors from c in colors from d in colors select new[] { a, b, c, d }) {
			if (order.Distinct().Count() == 4) {
				foreach (string color in order) {
					bump(targets[color]);
				}
				Engine.Frames(40);
			}
		}
		Assert.Equal(0f, door.transform.position.x);
		
		bump(show);
		List<GameObject> thrown = new List<GameObject>();
		// Each newly thrown clone is collected once while it is in flight. Exactly four must
		// appear, and none may remain after 200 frames.
		for (int i = 0; i < 200; i++) {
			Engine.Frame();
			GameObject ball = GameObject.Find("JugglingBall(Clone)");
			if (ball != null && !thrown.Contains(ball)) {
				thrown.Add(ball);
			}
		}
		Assert.Equal(4, thrown.Count);
		Assert.Null(GameObject.Find("JugglingBall(Clone)"));
		string[] shown = thrown.Select(b => b.GetComponent<MeshRenderer>().material.GetTexture("_MainTex").name).ToArray();
		// Bumping the colors in reverse order must leave the door shut. Only the order the balls
		// showed moves it one unit.
		foreach (string color in shown.Reverse()) {
			bump(targets[color]);
		}
		Engine.Frames(40);
		Assert.Equal(0f, door.transform.position.x);
		foreach (string color in shown) {
			bump(targets[color]);
		}
		Engine.Frames(2);
		Assert.Equal(1f, door.transform.position.x, 3);
	}
	
	[Fact]
	public void theSpotlightSweepsWithinItsRangeAndLooksAtItsPoint() {
		Engine.NewScene();
		Scenes.place("Main Camera", new Vector3(0f, 5f, -6f)).AddComponent<Camera>();
		SpotLightScript spot = Scenes.place("Spot", new Vector3(1f, 10f, 2f)).AddComponent<SpotLightScript>();
		float least = 0f, most = 0f;
		for (int i = 0; i < 3000; i++) {
			Engine.Frame();
			// The aim point's x and z are taken as offsets from the spot's own x 1 and z 2, so the
			// range check is about the spot's position.
			float x = spot.pointAt.x - 1f, z = spot.pointAt.z - 2f;
			least = System.Math.Min(least, System.Math.Min(x, z));
			most = System.Math.Max(most, System.Math.Max(x, z));
		}
		Assert.InRange(least, -5.05f, -4.9f);
		Assert.InRange(most, 4.9f, 5.05f);
		// The spot's forward axis must match the direction to its aim point in x and y, to two
		// decimal places.
		Vector3 look = spot.transform.rotation * new Vector3(0f, 0f, 1f), toPoint = (spot.pointAt - spot.transform.position).normalized;
		Assert.Equal(toPoint.y, look.y, 2);
		Assert.Equal(toPoint.x, look.x, 2);
	}
}
