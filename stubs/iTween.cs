// Working replacement for the iTween calls the scripts make: MoveTo with position, speed, delay,
// linear ease and the loop or pingPong loop type. It moves the target each frame by scaled time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { loop, pingPong }

	Vector3 from, to;
	float speed, delay, travelled;
	LoopType looptype;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = (Vector3)args["position"];
		tween.speed = (float)args["speed"];
		tween.delay = args.ContainsKey("delay") ? (float)args["delay"] : 0f;
		tween.looptype = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.loop;
	}

	void Update()
	{
		float step = Time.deltaTime;
		if (delay > 0f)
		{
			delay -= step;
			if (delay >= 0f)
				return;
			step = -delay;
		}
		float length = Vector3.Distance(from, to);
		if (length == 0f)
			return;
		// One pass is the length of the path; pingPong's cycle is there and back.
		float cycle = looptype == LoopType.pingPong ? 2f : 1f;
		travelled = (travelled + speed * step / length) % cycle;
		float t = travelled <= 1f ? travelled : 2f - travelled;
		transform.position = from + (to - from) * t;
	}
}
