// Stand-in for iTween's iTween: each tween is an iTween component on its target that, through the
// frame loop, waits its delay, moves or rotates the transform over its time along its ease, sends
// its onComplete message, then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutQuad,
		easeInCubic
	}

	enum Method
	{
		MoveTo,
		MoveBy,
		RotateAdd
	}

	Method method;
	Hashtable args;
	float delay;
	float time;
	EaseType easeType;
	bool running;
	float elapsed;
	float lastEased;
	Vector3 from;
	Vector3 to;
	Vector3 amount;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Method.MoveTo, args);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, Method.MoveBy, args);
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, Method.RotateAdd, args);
	}

	// Stops every tween on the target at once; the components go at the end of the frame.
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static void Launch(GameObject target, Method method, Hashtable given)
	{
		Hashtable args = new Hashtable();
		foreach (DictionaryEntry entry in given) {
			args[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.method = method;
		tween.args = args;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
	}

	void Update()
	{
		if (!running) {
			delay -= Time.deltaTime;
			if (delay > 0f) {
				return;
			}
			Begin();
			elapsed = -delay;
		} else {
			elapsed += Time.deltaTime;
		}
		float eased = Ease(time > 0f ? Mathf.Clamp01(elapsed / time) : 1f);
		Apply(eased);
		lastEased = eased;
		if (elapsed >= time) {
			enabled = false;
			if (args.Contains("oncomplete")) {
				SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
			}
			Destroy(this);
		}
	}

	void Begin()
	{
		running = true;
		if (method == Method.MoveTo) {
			from = transform.position;
			to = args.Contains("position") ? (Vector3)args["position"] : from;
			to.x = Axis("x", to.x);
			to.y = Axis("y", to.y);
			to.z = Axis("z", to.z);
		} else {
			amount = new Vector3(Axis("x", 0f), Axis("y", 0f), Axis("z", 0f));
		}
	}

	float Axis(string key, float otherwise)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	// MoveTo sets only the axes it was given, so tweens on other axes go on; MoveBy and RotateAdd
	// add each step's share, in the transform's own space.
	void Apply(float eased)
	{
		if (method == Method.MoveTo) {
			Vector3 position = transform.position;
			if (args.Contains("position") || args.Contains("x")) {
				position.x = from.x + (to.x - from.x) * eased;
			}
			if (args.Contains("position") || args.Contains("y")) {
				position.y = from.y + (to.y - from.y) * eased;
			}
			if (args.Contains("position") || args.Contains("z")) {
				position.z = from.z + (to.z - from.z) * eased;
			}
			transform.position = position;
		} else if (method == Method.MoveBy) {
			transform.position += transform.rotation * (amount * (eased - lastEased));
		} else {
			Vector3 step = amount * (eased - lastEased);
			transform.localRotation = transform.localRotation * Quaternion.Euler(step.x, step.y, step.z);
		}
	}

	float Ease(float t)
	{
		switch (easeType) {
		case EaseType.easeOutQuad:
			return 1f - (1f - t) * (1f - t);
		case EaseType.easeInCubic:
			return t * t * t;
		default:
			return t;
		}
	}
}
