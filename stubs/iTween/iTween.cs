// Stand-in for the iTween animation library (outside code, not served here): each tween is a
// component on its object that ends after its "delay" + "time" (1 s when no time is given) on the
// engine clock, sets the final value, calls "onupdate" with "to" (ValueTo), then sends
// "oncomplete" to "oncompletetarget" (else the tweened object). Nothing moves in between.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType {
		linear,
		easeInBack,
		easeOutBack,
		easeInOutBack,
		easeInBounce,
		easeInOutBounce,
		easeOutSine,
		easeInElastic,
		easeInOutElastic
	}

	private string method;
	private Hashtable args;
	private float endTime;

	public static Hashtable Hash(params object[] keysAndValues) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < keysAndValues.Length; i += 2) {
			hash[keysAndValues[i]] = keysAndValues[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, "MoveTo", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, "ScaleTo", args);
	}

	public static void RotateBy(GameObject target, Hashtable args) {
		Launch(target, "RotateBy", args);
	}

	public static void PunchRotation(GameObject target, Hashtable args) {
		Launch(target, "PunchRotation", args);
	}

	public static void ValueTo(GameObject target, Hashtable args) {
		Launch(target, "ValueTo", args);
	}

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) {
			Destroy(tween);
		}
	}

	private static void Launch(GameObject target, string method, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.method = method;
		tween.args = args;
		tween.endTime = Time.time + Number(args, "delay", 0f) + Number(args, "time", 1f);
	}

	private static float Number(Hashtable args, string key, float defaultValue) {
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : defaultValue;
	}

	void Update() {
		if (Time.time < endTime - 1e-6f) {
			return;
		}
		Transform t = transform;
		switch (method) {
			case "MoveTo":
				t.localPosition = new Vector3(Number(args, "x", t.localPosition.x), Number(args, "y", t.localPosition.y), Number(args, "z", t.localPosition.z));
				break;
			case "ScaleTo":
				t.localScale = (Vector3)args["scale"];
				break;
			case "RotateBy":
				t.Rotate(360f * Number(args, "x", 0f), 360f * Number(args, "y", 0f), 360f * Number(args, "z", 0f));
				break;
			case "ValueTo":
				Target("onupdatetarget").SendMessage((string)args["onupdate"], Number(args, "to", 0f));
				break;
		}
		Destroy(this);
		if (args.ContainsKey("oncomplete")) {
			Target("oncompletetarget").SendMessage((string)args["oncomplete"]);
		}
	}

	private GameObject Target(string key) {
		return args.ContainsKey(key) ? (GameObject)args[key] : gameObject;
	}
}
