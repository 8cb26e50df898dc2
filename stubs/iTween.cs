// Stand-in for the iTween plug-in: MoveTo really moves the object, eased out exponentially; the camera fade's alpha is just a value.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo }

	// The camera fade and its alpha, with no renderer
	public static GameObject cameraFade;
	public float alpha;

	// Tween
	private Vector3 _from;
	private Vector3 _to;
	private float _fromAlpha;
	private float _delay;
	private float _time;
	private float _elapsed;

	// Hash: a Hashtable of the pairs
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	// MoveTo: to the x and/or y given, the others stay
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Tween(target, args);
		tween._to = new Vector3(Convert.ToSingle(args["x"] ?? tween._from.x), Convert.ToSingle(args["y"] ?? tween._from.y), tween._from.z);
	}

	// CameraFadeAdd
	public static void CameraFadeAdd()
	{
		cameraFade = new GameObject("iTween Camera Fade");
	}

	// CameraFadeFrom: the alpha runs from amount to 0
	public static void CameraFadeFrom(float amount, float time)
	{
		Tween(cameraFade, Hash("time", time))._fromAlpha = amount;
	}

	// Tween: a new one replaces the one running on the object
	private static iTween Tween(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween._from = tween._to = target.transform.position;
		tween._fromAlpha = 0.0f;
		tween._delay = Convert.ToSingle(args["delay"] ?? 0);
		tween._time = Convert.ToSingle(args["time"] ?? 1);
		tween._elapsed = 0.0f;
		return tween;
	}

	// Update
	private void Update()
	{
		_elapsed += Time.deltaTime;
		float t = Math.Clamp((_elapsed - _delay) / _time, 0.0f, 1.0f);
		float eased = t < 1.0f ? 1.0f - (float)Math.Pow(2.0, -10.0 * t) : 1.0f;
		transform.position = new Vector3(_from.x + (_to.x - _from.x) * eased, _from.y + (_to.y - _from.y) * eased, _from.z);
		alpha = _fromAlpha * (1.0f - eased);
	}
}
