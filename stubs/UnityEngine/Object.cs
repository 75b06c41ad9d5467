// Stand-in for the Unity engine's object model (UnityEngine.dll), which cannot be had outside
// Unity: objects with tags and a transform hierarchy, components, and the script messages that
// Unity calls by name. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		private string objectName = string.Empty;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static void Destroy(Object obj) {
			Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject;
			if (go == null && obj is Component) {
				go = ((Component)obj).gameObject;
			}
			go.transform.root.gameObject.persistent = true;
		}

		public override string ToString() {
			// This stub gives the name alone; Unity gives the name followed by the type in
			// parentheses.
			return name;
		}
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// Any string is accepted here; Unity throws when a tag is set that is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		internal bool isActiveSelf = true;
		internal bool persistent;
		internal List<Component> components = new List<Component>();
		private Transform objectTransform;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			objectTransform = new Transform();
			objectTransform.gameObject = this;
			components.Add(objectTransform);
			Engine.roots.Add(this);
		}

		public Transform transform {
			get { return objectTransform; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return isActiveSelf; }
		}

		public bool activeInHierarchy {
			get { return !destroyed && isActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value == isActiveSelf || destroyed) {
				return;
			}
			bool was = activeInHierarchy;
			isActiveSelf = value;
			if (was != activeInHierarchy) {
				Engine.ActiveChanged(this, !was);
			}
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && !c.destroyed) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component {
			return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c).ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component {
			if (!activeInHierarchy) {
				return null;
			}
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++) {
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public T AddComponent<T>() where T : Component {
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour script = component as MonoBehaviour;
			if (script != null) {
				Engine.behaviours.Add(script);
				if (activeInHierarchy) {
					Engine.Wake(script);
				}
			}
			return component;
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		/// <summary>
		/// Calls the method of that name on every script of this object, private ones too; a
		/// method with one parameter gets the value.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			if (!activeInHierarchy) {
				return;
			}
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MonoBehaviour script = c as MonoBehaviour;
				if (script != null && !script.destroyed) {
					received |= Engine.Call(script, methodName, value, true);
				}
			}
			if (!received) {
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in Engine.AllObjects()) {
				if (go.tag == tag && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Collider collider {
			get { return gameObject.collider; }
		}

		public AudioSource audio {
			get { return gameObject.audio; }
		}

		public Renderer renderer {
			get { return gameObject.renderer; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Transform : Component {
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles = Vector3.zero;

		public Quaternion localRotation {
			get { return Quaternion.Euler(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				bool was = gameObject.activeInHierarchy;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				} else {
					Engine.roots.Remove(gameObject);
				}
				// The local position, rotation and scale stay as they were, so the world placement
				// follows the new parent; Unity's setter keeps the world placement and changes the
				// local values instead.
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				} else {
					Engine.roots.Add(gameObject);
				}
				if (was != gameObject.activeInHierarchy) {
					Engine.ActiveChanged(gameObject, !was);
				}
			}
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>
		/// The angles are added to the stored Euler angles; Unity composes a local-space rotation
		/// (z, then x, then y), and the two agree only in simple cases.
		/// </summary>
		public void Rotate(float x, float y, float z) {
			localEulerAngles = new Vector3(localEulerAngles.x + x, localEulerAngles.y + y, localEulerAngles.z + z);
		}
	}

	public class Behaviour : Component {
		private bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled) {
					return;
				}
				isEnabled = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (script != null && gameObject.activeInHierarchy) {
					Engine.EnabledChanged(script, value);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// Runs the routine at once up to its first yield, then once a frame as its yields allow.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			// The routine starts even on an inactive object; Unity refuses to start it there and
			// logs an error.
			Coroutine coroutine = new Coroutine(routine);
			coroutines.Add(coroutine);
			Engine.Step(this, coroutine);
			return coroutine;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in coroutines) {
				c.done = true;
			}
			coroutines.Clear();
		}
	}

	public sealed class Coroutine : YieldInstruction {
		internal IEnumerator routine;
		internal bool done;
		internal int resumeFrame;
		internal double resumeTime;
		internal object waitingFor;

		internal Coroutine(IEnumerator routine) {
			this.routine = routine;
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
