// A small working replacement for the iTween library (own code, written from its four callers):
// ScaleTo, RotateTo and MoveTo tween the transform's scale, rotation or position each frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum LoopType { none, pingPong }
	public enum EaseType { linear, easeOutSine }

	Hashtable args;
	Vector3 from, to;
	Action<Transform, Vector3> apply;
	float duration, elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, args, target.transform.localScale, (t, v) => t.localScale = v); }
	public static void RotateTo(GameObject target, Hashtable args) { Add(target, args, target.transform.eulerAngles, (t, v) => t.eulerAngles = v); }
	public static void MoveTo(GameObject target, Hashtable args) { Add(target, args, target.transform.position, (t, v) => t.position = v); }

	static void Add(GameObject target, Hashtable args, Vector3 from, Action<Transform, Vector3> apply) {
		Vector3 to = args["position"] as Vector3? ?? from;
		if(args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
		if(args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
		iTween tween = target.AddComponent<iTween>();
		(tween.args, tween.from, tween.to, tween.apply) = (args, from, to, apply);
		// speed is in units or degrees a second.
		tween.duration = Convert.ToSingle(args["time"] ?? (to - from).magnitude / Convert.ToSingle(args["speed"]));
	}

	void Update() {
		elapsed += Time.deltaTime / duration;
		// pingPong goes forth and back for ever; otherwise the tween stops at the target.
		float p = args["loopType"] is LoopType.pingPong ? 1 - Math.Abs(Mathf.Repeat(elapsed, 2) - 1) : Math.Min(elapsed, 1);
		if(args["easeType"] is EaseType.easeOutSine) p = MathF.Sin(p * MathF.PI / 2);
		apply(transform, from + (to - from) * p);
	}
}
