// Stand-in for the iTween plug-in: each tween is a component on its target that moves or scales it
// over "time" after "delay" (linear easing), then sends "oncomplete" with "oncompleteparams" to
// "oncompletetarget" (the target itself when none is named). Written from the game's calls.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	Vector3 from;
	Vector3 to;
	Vector3 amount;
	bool scale;
	bool shake;
	float startTime;

	public static Hashtable Hash(params object[] keysAndValues) {
		Hashtable hash = new Hashtable();
		for(int i = 0; i + 1 < keysAndValues.Length; i += 2) {
			hash[keysAndValues[i]] = keysAndValues[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Vector3 p = target.transform.position;
		Launch(target, args, false, p, Axes(args, p));
	}

	public static void MoveFrom(GameObject target, Hashtable args) {
		Vector3 p = target.transform.position;
		Launch(target, args, false, Axes(args, p), p);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, args, true, target.transform.localScale, (Vector3)args["scale"]);
	}

	public static void ScaleFrom(GameObject target, Hashtable args) {
		Launch(target, args, true, (Vector3)args["scale"], target.transform.localScale);
	}

	public static void ShakeScale(GameObject target, Hashtable args) {
		iTween tween = Launch(target, args, true, target.transform.localScale, target.transform.localScale);
		tween.shake = true;
		tween.amount = (Vector3)args["amount"];
	}

	static Vector3 Axes(Hashtable args, Vector3 p) {
		return new Vector3(args.Contains("x") ? Number(args["x"]) : p.x, args.Contains("y") ? Number(args["y"]) : p.y, args.Contains("z") ? Number(args["z"]) : p.z);
	}

	static float Number(object value) {
		return Convert.ToSingle(value);
	}

	static iTween Launch(GameObject target, Hashtable args, bool scale, Vector3 from, Vector3 to) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
		tween.from = from;
		tween.to = to;
		tween.startTime = Time.time;
		tween.Apply(from);
		return tween;
	}

	void Apply(Vector3 v) {
		if(scale) {
			transform.localScale = v;
		} else {
			// Always sets the world position, so an "islocal" key is ignored, unlike iTween, which
			// then moves localPosition.
			transform.position = v;
		}
	}

	void Update() {
		float time = args.Contains("time") ? Number(args["time"]) : 1f;
		float delay = args.Contains("delay") ? Number(args["delay"]) : 0f;
		float elapsed = Time.time - startTime - delay;
		if(elapsed < 0) {
			return;
		}
		// Progress is linear whatever "easetype" says, unlike iTween, whose default easing is
		// easeOutExpo.
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		if(shake && t < 1) {
			Apply(to + Vector3.Scale(amount, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0)) * (1 - t));
		} else {
			Apply(Vector3.Lerp(from, to, t));
		}
		if(t >= 1) {
			Destroy(this);
			if(args.Contains("oncomplete")) {
				GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				if(args.Contains("oncompleteparams")) {
					target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
				} else {
					target.SendMessage((string)args["oncomplete"]);
				}
			}
		}
	}
}
