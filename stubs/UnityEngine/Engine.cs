// A stand-in for the Unity engine, not Unity: objects, components, the frame loop, input and scene loads,
// with only the members that src/, example/ and tests/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public static bool operator == (Object a, Object b) {		//Unity's null: a destroyed object equals null
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : (object)a == b;
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }

		public static Object[] FindObjectsOfType (Type type) {		//components of active objects
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (type.IsInstanceOfType).ToArray ();
		}

		/// <summary>
		/// Passing a component here fails the cast; Unity accepts a component and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) {
			((GameObject)o).kept = true;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public string name;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			all.Add (this);
			transform = AddComponent<Transform> ();
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes here; Unity also sends OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () {			//this object, then its children, inactive ones too
			return Tree ().SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}

		IEnumerable<GameObject> Tree () {
			yield return this;
			foreach (GameObject child in all.Where (g => g.transform.parent == transform).ToList ())
				foreach (GameObject g in child.Tree ())
					yield return g;
		}

		internal GameObject Root () {
			return transform.parent == null ? this : transform.parent.gameObject.Root ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () {
			return gameObject.GetComponentInChildren<T> ();
		}

		public T GetComponentInParent<T> () {			//this object, then its parents
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T> () != null)
					return t.GetComponent<T> ();
			return default;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 forward = Vector3.forward;
		public Transform parent;
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal void Call (string method) {			//a script's message; what it throws is printed, as in Unity's console
			try {
				GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}
	}

	public class Light : Behaviour { }

	public class Animator : Behaviour {
		public string playing;							//the state played last

		public void Play (string stateName) {
			playing = stateName;
		}
	}

	public static class Engine {						//the player's part: one frame at a time
		public static void Frame () {
			// Here Awake waits for the next frame; Unity calls it inside AddComponent on an active
			// object.
			foreach (MonoBehaviour m in Live ().Where (m => !m.awoken)) { m.awoken = true; m.Call ("Awake"); }
			foreach (MonoBehaviour m in Live ().Where (m => !m.started)) { m.started = true; m.Call ("Start"); }
			foreach (MonoBehaviour m in Live ().Where (m => m.started)) m.Call ("Update");
			Input.pressed = false;
			if (SceneManagement.SceneManager.next != null && !Application.quitting)
				SceneManagement.SceneManager.Load ();
		}

		static IEnumerable<MonoBehaviour> Live () {		//scripts of active objects, checked as each is reached
			return GameObject.all.ToList ().SelectMany (g => g.components).OfType<MonoBehaviour> ().Where (m => m.gameObject.activeInHierarchy);
		}

		public static void Reset () {					//an empty world
			GameObject.all.Clear ();
			SceneManagement.SceneManager.next = null;
			Application.quitting = false;
		}
	}

	public static class Application {
		public static bool quitting;					//the host stops after this frame

		public static void Quit () {
			quitting = true;
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool pressed;						//left button pressed in this frame, set by the host

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && pressed;
		}
	}

	public static class Time {
		/// <summary>
		/// This is fixed here; in Unity it is each frame's measured length.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public struct Color {
		public static Color cyan;
	}

	public static class Debug {
		public static void DrawLine (Vector3 start, Vector3 end, Color color, float duration) { }		//no renderer: draws nothing
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();	//the build's scenes, each built by the host
		public static string sceneName;					//the scene loaded last
		internal static string next;

		public static void LoadScene (string name) {	//at the end of the frame
			if (scenes.ContainsKey (name))
				next = name;
			else
				Console.WriteLine ("Scene '" + name + "' is not in the build: nothing loaded");
		}

		internal static void Load () {
			foreach (GameObject g in GameObject.all.Where (g => !g.Root ().kept).ToList ()) {
				g.destroyed = true;
				g.components.ForEach (c => c.destroyed = true);
				GameObject.all.Remove (g);
			}
			sceneName = next;
			next = null;
			scenes [sceneName] ();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Button : Behaviour { }
}
