// Stand-in for the iTween tween plug-in: Hash, MoveTo (to "x"/"z" or along a "path" of straight
// lines, with "time", "delay", "easeType" linear or easeOutExpo and "loopType" none, loop or
// pingPong), ScaleFrom, and DrawPath, an editor gizmo that has nothing to draw here.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	class Tween {
		public Hashtable args;
		public Vector3[] points;
		public float time, delay, elapsed;
		public string ease, loop;
	}

	Tween move, next;
	Vector3 scaleFrom, scaleTo;
	float scaleTime, scaleElapsed;

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	static iTween On(GameObject target) => target.GetComponent<iTween>() ?? target.AddComponent<iTween>();

	static T Get<T>(Hashtable args, string key, T otherwise) => args.ContainsKey(key) ? (T)args[key] : otherwise;

	/// <summary>Replaces the running move once this one begins, after its delay.</summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		On(target).next = new Tween {
			args = args, time = Get(args, "time", 1f), delay = Get(args, "delay", 0f),
			ease = Get(args, "easeType", "easeOutExpo"), loop = Get(args, "loopType", "none")
		};
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time) {
		iTween tween = On(target);
		tween.scaleTo = target.transform.localScale;
		tween.scaleFrom = target.transform.localScale = scale;
		tween.scaleTime = time;
		tween.scaleElapsed = 0;
	}

	public static void DrawPath(Transform[] path) { }

	static float Ease(string ease, float t) => ease == "linear" ? t : 1 - (float)Math.Pow(2, -10 * t);

	/// <summary>From where the object stands to "x"/"z", or on through each point of "path".</summary>
	void Begin(Tween tween) {
		var points = new List<Vector3> { transform.position };
		if (tween.args["path"] is Transform[] path)
			foreach (Transform point in path) points.Add(point.position);
		else
			points.Add(new Vector3(Get(tween.args, "x", transform.position.x), transform.position.y, Get(tween.args, "z", transform.position.z)));
		tween.points = points.ToArray();
		move = tween;
	}

	void Update() {
		if (next != null && (next.delay -= Time.deltaTime) <= 0) {
			Begin(next);
			next = null;
		}
		if (scaleElapsed < scaleTime) {
			scaleElapsed += Time.deltaTime;
			transform.localScale = Vector3.Lerp(scaleFrom, scaleTo, Ease("easeOutExpo", Math.Min(1, scaleElapsed / scaleTime)));
		}
		if (move == null) return;
		move.elapsed += Time.deltaTime;
		float t = move.elapsed / move.time;
		if (move.loop == "loop") t %= 1;
		else if (move.loop == "pingPong") t = t % 2 > 1 ? 2 - t % 2 : t % 2;
		else if (t >= 1) t = 1;
		int segments = move.points.Length - 1;
		float along = Ease(move.ease, t) * segments;
		int i = Math.Min((int)along, segments - 1);
		transform.position = Vector3.Lerp(move.points[i], move.points[i + 1], along - i);
		if (move.loop == "none" && t >= 1) move = null;
	}
}
