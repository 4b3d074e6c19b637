// Stand-in for the iTween tweening library: MoveTo alone, driven by a component on the moved
// object in game time, with a spring curve of its own that ends exactly on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { spring }

	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		Vector3 position = target.transform.position;
		tween.from = position;
		tween.to = new Vector3(Axis(args, "x", position.x), Axis(args, "y", position.y), Axis(args, "z", position.z));
		tween.time = Axis(args, "time", 1);
		tween.elapsed = 0;
	}

	static float Axis(Hashtable args, string key, float current)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0 ? elapsed / time : 1;
		if (t >= 1)
		{
			transform.position = to;
			Destroy(this);
			return;
		}
		float spring = 1 - (float)(Math.Cos(t * 3 * Math.PI) * Math.Pow(1 - t, 3));
		transform.position = from + (to - from) * spring;
	}
}
