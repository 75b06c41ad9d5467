// Stand-in for the Unity engine's player loop, which cannot be had outside Unity: the host steps
// frames of 0.02 s on a virtual clock; each frame runs Start, the stand-ins' callbacks,
// FixedUpdate, Update and the coroutines, then a scene load that Application.LoadLevel asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float FrameTime = 0.02f;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		private static List<Action> nextFrame = new List<Action>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string levelToLoad;
		internal static string loadedLevel = string.Empty;
		internal static int frameCount;

		public static float time {
			get { return (float)(frameCount * (double)FrameTime); }
		}

		public static IList<GameObject> Roots {
			get { return roots.AsReadOnly(); }
		}

		/// <summary>
		/// The builder of a scene makes its objects, as a scene file would; LoadLevel calls it.
		/// </summary>
		public static void RegisterScene(string sceneName, Action build) {
			scenes[sceneName] = build;
		}

		/// <summary>
		/// Runs the action at the start of the next frame (the stand-ins' asynchronous answers).
		/// </summary>
		public static void NextFrame(Action action) {
			nextFrame.Add(action);
		}

		/// <summary>
		/// Drops every object, scene and pending call, and sets the clock back to zero.
		/// </summary>
		public static void Reset() {
			foreach (GameObject go in roots.ToArray()) {
				go.persistent = false;
				Destroy(go);
			}
			roots.Clear();
			behaviours.Clear();
			pendingStart.Clear();
			nextFrame.Clear();
			scenes.Clear();
			levelToLoad = null;
			loadedLevel = string.Empty;
			frameCount = 0;
		}

		public static void Wait(float seconds) {
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) {
				Frame();
			}
		}

		public static void Frame() {
			frameCount++;
			RunStarts();
			List<Action> actions = new List<Action>(nextFrame);
			nextFrame.Clear();
			foreach (Action action in actions) {
				Guard(action);
			}
			RunStarts();
			// FixedUpdate runs exactly once per frame here, before Update; Unity runs it zero or
			// more times per frame, depending on how much time has passed against its fixed
			// timestep.
			foreach (MonoBehaviour script in Running()) {
				Call(script, "FixedUpdate", null, false);
			}
			foreach (MonoBehaviour script in Running()) {
				Call(script, "Update", null, false);
			}
			foreach (MonoBehaviour script in behaviours.ToArray()) {
				foreach (Coroutine coroutine in script.coroutines.ToArray()) {
					if (Ready(coroutine)) {
						Step(script, coroutine);
					}
				}
			}
			if (levelToLoad != null) {
				string sceneName = levelToLoad;
				levelToLoad = null;
				foreach (GameObject go in roots.ToArray()) {
					if (!go.persistent) {
						Destroy(go);
					}
				}
				loadedLevel = sceneName;
				Guard(scenes[sceneName]);
			}
		}

		internal static IEnumerable<GameObject> AllObjects() {
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject go in roots) {
				Collect(go.transform, all);
			}
			return all;
		}

		private static void Collect(Transform t, List<GameObject> all) {
			all.Add(t.gameObject);
			for (int i = 0; i < t.childCount; i++) {
				Collect(t.GetChild(i), all);
			}
		}

		private static List<MonoBehaviour> Running() {
			return behaviours.FindAll(s => s.started && s.enabled && !s.destroyed && s.gameObject.activeInHierarchy);
		}

		private static void RunStarts() {
			while (pendingStart.Count > 0) {
				List<MonoBehaviour> starting = new List<MonoBehaviour>(pendingStart);
				pendingStart.Clear();
				foreach (MonoBehaviour script in starting) {
					if (!script.started && script.enabled && !script.destroyed && script.gameObject.activeInHierarchy) {
						script.started = true;
						Call(script, "Start", null, false);
					}
				}
			}
		}

		internal static void Wake(MonoBehaviour script) {
			if (!script.awoken) {
				script.awoken = true;
				Call(script, "Awake", null, false);
			}
			if (script.enabled && !script.destroyed && script.gameObject.activeInHierarchy) {
				EnabledChanged(script, true);
			}
		}

		internal static void EnabledChanged(MonoBehaviour script, bool enabled) {
			if (enabled) {
				Call(script, "OnEnable", null, false);
				if (!script.started) {
					pendingStart.Add(script);
				}
			} else {
				Call(script, "OnDisable", null, false);
			}
		}

		/// <summary>
		/// Awake and OnEnable, or OnDisable, down the hierarchy whose activity changed; a
		/// deactivated object's coroutines stop.
		/// </summary>
		internal static void ActiveChanged(GameObject go, bool active) {
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour script = c as MonoBehaviour;
				if (script == null || script.destroyed || go.destroyed || go.activeInHierarchy != active) {
					continue;
				}
				if (active) {
					Wake(script);
				} else {
					if (script.enabled) {
						EnabledChanged(script, false);
					}
					script.StopAllCoroutines();
				}
			}
			for (int i = 0; i < go.transform.childCount; i++) {
				GameObject child = go.transform.GetChild(i).gameObject;
				if (child.activeSelf && go.activeInHierarchy == active) {
					ActiveChanged(child, active);
				}
			}
		}

		/// <summary>
		/// Destruction takes effect at once, as with DestroyImmediate; Unity's Destroy waits until
		/// after the current Update loop, so the object stays usable until then.
		/// </summary>
		internal static void Destroy(Object obj) {
			if ((object)obj == null || obj.destroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) {
				// A Transform reaches this branch and is removed like any other component; Unity
				// refuses to destroy a Transform and logs an error saying to destroy the
				// GameObject instead.
				Component component = (Component)obj;
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null && script.awoken) {
					if (script.enabled && script.gameObject.activeInHierarchy) {
						EnabledChanged(script, false);
					}
					Call(script, "OnDestroy", null, false);
				}
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				if (script != null) {
					script.StopAllCoroutines();
					behaviours.Remove(script);
				}
				return;
			}
			if (go.activeInHierarchy) {
				ActiveChanged(go, false);
			}
			DestroyTree(go);
			if (go.transform.parent != null && !go.transform.parent.destroyed) {
				go.transform.parent = null;
			}
			roots.Remove(go);
		}

		private static void DestroyTree(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour script = c as MonoBehaviour;
				if (script != null && script.awoken && !script.destroyed) {
					Call(script, "OnDestroy", null, false);
				}
			}
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
				if (c is MonoBehaviour) {
					((MonoBehaviour)c).StopAllCoroutines();
					behaviours.Remove((MonoBehaviour)c);
				}
			}
			for (int i = 0; i < go.transform.childCount; i++) {
				DestroyTree(go.transform.GetChild(i).gameObject);
			}
		}

		private static bool Ready(Coroutine c) {
			if (c.done || frameCount < c.resumeFrame || time < c.resumeTime - 1e-6) {
				return false;
			}
			WWW www = c.waitingFor as WWW;
			Coroutine inner = c.waitingFor as Coroutine;
			return (www == null || www.isDone) && (inner == null || inner.done);
		}

		internal static void Step(MonoBehaviour script, Coroutine c) {
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Debug.Log(e);
				more = false;
			}
			if (!more || script.destroyed) {
				c.done = true;
				script.coroutines.Remove(c);
				return;
			}
			c.resumeFrame = frameCount + 1;
			c.resumeTime = 0;
			c.waitingFor = c.routine.Current;
			WaitForSeconds wait = c.waitingFor as WaitForSeconds;
			if (wait != null) {
				c.resumeTime = time + wait.seconds;
			}
		}

		/// <summary>
		/// Calls a script's method by name, private ones too, as Unity does; an exception is
		/// written to the log and the frame goes on. Returns whether the method exists.
		/// </summary>
		internal static bool Call(MonoBehaviour script, string methodName, object value, bool message) {
			MethodInfo method = Find(script.GetType(), methodName, message && value != null);
			if (method == null && message) {
				method = Find(script.GetType(), methodName, value == null);
			}
			if (method == null) {
				return false;
			}
			object[] args = method.GetParameters().Length == 1 ? new object[] { value } : null;
			try {
				object result = method.Invoke(script, args);
				if (result is IEnumerator) {
					script.StartCoroutine((IEnumerator)result);
				}
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			} catch (ArgumentException e) {
				Debug.Log(e);
			}
			return true;
		}

		private static MethodInfo Find(Type type, string methodName, bool withValue) {
			string key = type.FullName + "." + methodName + withValue;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == methodName && m.GetParameters().Length == (withValue ? 1 : 0)) {
						found = m;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		private static void Guard(Action action) {
			try {
				action();
			} catch (Exception e) {
				Debug.Log(e);
			}
		}
	}
}
