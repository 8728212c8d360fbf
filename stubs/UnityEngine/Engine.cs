// A stand-in of the Unity engine: the frame that Unity runs, and its services (time, input, screen, camera, saved prefs, levels, log).
// Engine is the stand-in's own: the example and the tests run the game's frames through it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static double now;
		internal static int frameCount;
		static HashSet<(Rigidbody, SphereCollider)> inside = new HashSet<(Rigidbody, SphereCollider)>();

		public static void NewScene() {
			scene.Clear();
			toDestroy.Clear();
			inside.Clear();
			now = 0;
			frameCount = 0;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			Input.reset();
			GUI.drawn.Clear();
			AudioSource.played.Clear();
			Application.loadedLevelName = null;
		}

		// a GameObject kept out of the scene, to be instantiated
		public static GameObject Prefab(string name) {
			return new GameObject(name, false);
		}

		public static void Frames(int count) {
			for (int i = 0; i < count; i++) {
				Frame();
			}
		}

		public static void Frame() {
			frameCount++;
			for (List<MonoBehaviour> fresh = behaviours(false); fresh.Count > 0; fresh = behaviours(false)) {
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					call(b, "Start", null);
				}
			}
			// Each frame here is a fixed 0.02 seconds of scaled time with exactly one FixedUpdate,
			// unlike Unity, where deltaTime follows real time and FixedUpdate may run zero or
			// several times a frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			if (Time.timeScale > 0f) {
				now += Time.deltaTime;
				send("FixedUpdate");
				physics(Time.deltaTime);
			}
			send("Update");
			foreach (MonoBehaviour b in behaviours(true)) {
				foreach (Coroutine c in b.coroutines.ToArray()) {
					if (c.ready) {
						c.step();
					}
				}
				b.coroutines.RemoveAll(c => c.done);
			}
			GUI.drawn.Clear();
			GUI.tapTaken = false;
			foreach (MonoBehaviour b in behaviours(true)) {
				GUI.matrix = Matrix4x4.identity;
				GUI.color = Color.white;
				// OnGUI runs once a frame here, while Unity calls it once for each GUI event,
				// often several times a frame.
				call(b, "OnGUI", null);
			}
			Input.endFrame();
			foreach (Object o in toDestroy.ToArray()) {
				remove(o);
			}
			toDestroy.Clear();
		}

		static List<MonoBehaviour> behaviours(bool started) {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToArray()) {
				foreach (Component c in go.components) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.started == started) {
						found.Add(b);
					}
				}
			}
			return found;
		}

		static void send(string methodName) {
			foreach (MonoBehaviour b in behaviours(true)) {
				call(b, methodName, null);
			}
		}

		// the method of that name declared on the most derived type, public or not
		internal static object call(MonoBehaviour b, string methodName, object value) {
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (m.Name == methodName) {
						object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
						return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
					}
				}
			}
			return null;
		}

		static void physics(float dt) {
			List<Rigidbody> bodies = new List<Rigidbody>();
			List<SphereCollider> spheres = new List<SphereCollider>();
			foreach (GameObject go in scene) {
				foreach (Component c in go.components) {
					if (c is Rigidbody) {
						bodies.Add((Rigidbody) c);
					} else if (c is SphereCollider) {
						spheres.Add((SphereCollider) c);
					}
				}
			}
			foreach (Rigidbody rb in bodies) {
				if (!rb.isKinematic) {
					// No gravity is added, unlike a Unity Rigidbody, which falls by default, and
					// angular velocity never turns the transform.
					rb.velocity += rb.force / rb.mass * dt;
					rb.angularVelocity += rb.torque / rb.mass * dt;
					rb.transform.position += rb.velocity * dt;
				}
				rb.force = Vector3.zero;
				rb.torque = Vector3.zero;
			}
			foreach (Rigidbody rb in bodies) {
				foreach (SphereCollider sphere in spheres) {
					if (sphere.gameObject == rb.gameObject) {
						continue;
					}
					// Contact here is the body's centre lying inside the sphere, with the body's
					// own collider size ignored, and a solid sphere never stops the body, unlike
					// Unity's collision response.
					if ((rb.transform.position - sphere.transform.position).magnitude >= sphere.radius) {
						inside.Remove((rb, sphere));
					} else if (inside.Add((rb, sphere))) {
						if (sphere.isTrigger) {
							// Only the trigger's object gets OnTriggerEnter here; Unity sends it
							// to the body's object too.
							sphere.gameObject.SendMessage("OnTriggerEnter", rb.GetComponent<Collider>());
						} else {
							Rigidbody other = sphere.GetComponent<Rigidbody>();
							Collision collision = new Collision { relativeVelocity = rb.velocity - (other != null ? other.velocity : Vector3.zero) };
							rb.gameObject.SendMessage("OnCollisionEnter", collision);
							sphere.gameObject.SendMessage("OnCollisionEnter", collision);
						}
					}
				}
			}
		}

		static void remove(Object o) {
			GameObject go = o as GameObject;
			Component component = o as Component;
			if (o.destroyed || (component != null && component.gameObject.destroyed)) {
				return;
			}
			o.destroyed = true;
			List<Component> ended = new List<Component>();
			if (go != null) {
				scene.Remove(go);
				ended.AddRange(go.components);
			} else if (component != null) {
				component.gameObject.components.Remove(component);
				ended.Add(component);
			}
			foreach (Component c in ended) {
				c.destroyed = true;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) {
					b.coroutines.Clear();
					call(b, "OnDestroy", null);
				}
			}
		}
	}

	public static class Time {
		public static float time { get { return (float) Engine.now; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	// the device's tilt, the held keys and a tap are set by the example or a test
	public static class Input {
		public static Vector3 acceleration;
		public static Vector3 mousePosition { get; private set; }
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static bool tapped;

		public static void SetKey(KeyCode key, bool down) {
			if (down) {
				held.Add(key);
			} else {
				held.Remove(key);
			}
		}

		// a tap at a screen point, origin bottom-left, for the next frame
		public static void Tap(float x, float y) {
			mousePosition = new Vector3(x, y, 0f);
			tapped = true;
		}

		public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && tapped; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		internal static void endFrame() {
			tapped = false;
		}

		internal static void reset() {
			acceleration = Vector3.zero;
			held.Clear();
			tapped = false;
		}
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	public class Camera : Component {
		public static Camera main { get { return (Camera) Object.FindObjectOfType(typeof(Camera)); } }
	}

	// kept in memory
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) {
			return prefs.TryGetValue(key, out object v) && v is int ? (int) v : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static float GetFloat(string key, float defaultValue = 0f) {
			return prefs.TryGetValue(key, out object v) && v is float ? (float) v : defaultValue;
		}

		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	// there are no scene files: the level asked for is recorded
	public static class Application {
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) {
			loadedLevelName = name;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}
