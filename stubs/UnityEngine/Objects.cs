// A stand-in of the Unity engine: objects, components, behaviours, coroutines and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// A destroyed object still differs from null here, unlike Unity, where a destroyed object
	/// compares equal to null.
	/// </summary>
	public class Object {
		public string name;
		internal bool destroyed;

		// copies the original's GameObject with each of its components, and returns the copy's counterpart of the original
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			// Only the object's own components are copied, each one shallowly. Children are left
			// out, and fields that point at the original's other components still point at the
			// original. Unity clones the whole hierarchy and remaps such references to the copy.
			for (int i = 1; i < source.components.Count; i++) {
				copy.attach(source.components[i].copy());
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component) original)];
		}

		// at the end of the frame
		public static void Destroy(Object obj) {
			Engine.toDestroy.Add(obj);
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in Engine.scene) {
				Component c = go.GetComponent(type);
				if (c != null) {
					return c;
				}
			}
			return null;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true) {}

		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene) {
				Engine.scene.Add(this);
			}
		}

		public Transform transform { get; private set; }

		public static GameObject Find(string name) {
			return Engine.scene.Find(go => go.name == name);
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T) attach(new T());
		}

		internal Component attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return (T) GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null);
		}

		// calls the method of that name on each behaviour of this object
		public void SendMessage(string methodName, object value) {
			foreach (Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.destroyed) {
					Engine.call(b, methodName, value);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}

		public void SendMessage(string methodName) {
			gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value) {
			gameObject.SendMessage(methodName, value);
		}

		internal virtual Component copy() {
			return (Component) MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) {
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator) Engine.call(this, methodName, null), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName) {
			Coroutine c = new Coroutine(routine, methodName);
			coroutines.Add(c);
			c.step();
			return c;
		}

		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in coroutines) {
				c.done |= c.methodName == methodName;
			}
		}

		public static void print(object message) {
			Debug.Log(message);
		}

		internal override Component copy() {
			MonoBehaviour b = (MonoBehaviour) base.copy();
			b.started = false;
			b.coroutines = new List<Coroutine>();
			return b;
		}
	}

	public class Coroutine {
		internal string methodName;
		internal bool done;
		IEnumerator routine;
		int resumeFrame;
		double resumeTime;

		internal Coroutine(IEnumerator routine, string methodName) {
			this.routine = routine;
			this.methodName = methodName;
		}

		internal bool ready { get { return !done && Engine.frameCount >= resumeFrame && Engine.now >= resumeTime - 1e-9; } }

		// runs up to the next yield: a WaitForSeconds waits on Time.time, anything else a frame
		internal void step() {
			if (!routine.MoveNext()) {
				done = true;
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeFrame = Engine.frameCount + 1;
			resumeTime = Engine.now + (wait != null ? wait.seconds : 0f);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Quaternion rotation = Quaternion.identity;
		Vector3 localPosition;
		Transform parentTransform;

		public Vector3 position {
			// Only the parent's position is added, not its rotation or scale, and rotation stays
			// as set. In Unity, both follow the whole parent chain.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// a child moves with its parent
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				parentTransform = value;
				position = p;
			}
		}

		public void LookAt(Transform target) {
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Quaternion? q = Quaternion.LookRotation(worldPosition - position, worldUp);
			if (q != null) {
				rotation = q.Value;
			}
		}
	}
}
