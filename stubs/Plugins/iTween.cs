// Stand-in for the third-party iTween tweening library: only the members src/ calls; values move linearly over time.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A tween on one GameObject: scale, position, rotation punch/shake or alpha, moved from the current value to the
/// target over "time" seconds (after "delay"); at the end "oncomplete" is sent to "oncompletetarget" (the tweened
/// object by default) with "oncompleteparams", and the component removes itself.
/// </summary>
public class iTween : MonoBehaviour
{
	/// <summary>Easing curves; the stand-in moves every curve linearly.</summary>
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
		easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo,
		easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce,
		easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch
	}

	/// <summary>Repeat modes; the stand-in runs every tween once.</summary>
	public enum LoopType
	{
		none, loop, pingPong
	}

	enum Kind
	{
		Scale, Move, Punch, Shake, Fade, CameraFade
	}

	static float cameraFadeAlpha;
	static GameObject cameraFade;

	Kind kind;
	Hashtable args;
	float delay;
	float duration;
	float elapsed;
	Vector3 from;
	Vector3 to;
	bool isLocal;
	float fromAlpha;
	float toAlpha;

	/// <summary>The alpha of the full-screen fade that CameraFadeAdd/CameraFadeTo handle (0 when there is none).</summary>
	public static float CameraFadeAlpha { get { return cameraFade != null ? cameraFadeAlpha : 0f; } }

	/// <summary>Builds the argument table from name/value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return table;
	}

	/// <summary>Scales the object to "scale" (or "x"/"y"/"z").</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args);
	}

	/// <summary>Scales the object to <paramref name="scale"/> in <paramref name="time"/> seconds.</summary>
	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	/// <summary>Moves the object to "position" (or "x"/"y"/"z"), local when "islocal".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	/// <summary>Swings the rotation by "amount" (or "x"/"y"/"z") and back.</summary>
	public static void PunchRotation(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Punch, args);
	}

	/// <summary>Shakes the rotation by "amount" (or "x"/"y"/"z") and back.</summary>
	public static void ShakeRotation(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Shake, args);
	}

	/// <summary>Fades the alpha of the object's renderer material to "alpha".</summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Fade, args);
	}

	/// <summary>Adds the full-screen fade, transparent.</summary>
	public static void CameraFadeAdd(Texture2D texture)
	{
		if (cameraFade == null)
			cameraFade = new GameObject("iTween Camera Fade");
		cameraFadeAlpha = 0f;
	}

	/// <summary>Fades the full-screen fade to <paramref name="amount"/> in <paramref name="time"/> seconds.</summary>
	public static void CameraFadeTo(float amount, float time)
	{
		if (cameraFade == null)
			return;
		Launch(cameraFade, Kind.CameraFade, Hash("alpha", amount, "time", time));
	}

	/// <summary>Removes the full-screen fade.</summary>
	public static void CameraFadeDestroy()
	{
		if (cameraFade != null)
			Destroy(cameraFade);
		cameraFade = null;
		cameraFadeAlpha = 0f;
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null)
			return;
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.kind == kind)
				running.Stop();
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Float(args, "delay", 0f);
		tween.duration = Float(args, "time", 1f);
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.Begin();
	}

	static float Float(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	Vector3 Target(Vector3 current, string vectorKey)
	{
		Vector3 target = args.ContainsKey(vectorKey) ? (Vector3)args[vectorKey] : current;
		target.x = Float(args, "x", target.x);
		target.y = Float(args, "y", target.y);
		target.z = Float(args, "z", target.z);
		return target;
	}

	void Begin()
	{
		switch (kind)
		{
		case Kind.Scale:
			from = transform.localScale;
			to = Target(from, "scale");
			break;
		case Kind.Move:
			from = isLocal ? transform.localPosition : transform.position;
			to = Target(from, "position");
			break;
		case Kind.Punch:
		case Kind.Shake:
			from = transform.localEulerAngles;
			to = Target(Vector3.zero, "amount");
			break;
		case Kind.Fade:
			Renderer r = GetComponent<Renderer>();
			fromAlpha = r != null ? r.material.color.a : 1f;
			toAlpha = Float(args, "alpha", Float(args, "amount", 0f));
			break;
		case Kind.CameraFade:
			fromAlpha = cameraFadeAlpha;
			toAlpha = Float(args, "alpha", 0f);
			break;
		}
	}

	void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(t);
		if (t >= 1f)
		{
			Stop();
			Complete();
		}
	}

	void Apply(float t)
	{
		switch (kind)
		{
		case Kind.Scale:
			transform.localScale = Vector3.Lerp(from, to, t);
			break;
		case Kind.Move:
			if (isLocal)
				transform.localPosition = Vector3.Lerp(from, to, t);
			else
				transform.position = Vector3.Lerp(from, to, t);
			break;
		case Kind.Punch:
		case Kind.Shake:
			transform.localEulerAngles = from + to * (t >= 1f ? 0f : Mathf.Sin(t * Mathf.PI));
			break;
		case Kind.Fade:
			Renderer r = GetComponent<Renderer>();
			if (r != null)
			{
				Color c = r.material.color;
				c.a = fromAlpha + (toAlpha - fromAlpha) * t;
				r.material.color = c;
			}
			break;
		case Kind.CameraFade:
			cameraFadeAlpha = fromAlpha + (toAlpha - fromAlpha) * t;
			break;
		}
	}

	void Stop()
	{
		enabled = false;
		Destroy(this);
	}

	void Complete()
	{
		if (!args.ContainsKey("oncomplete"))
			return;
		GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (receiver == null)
			return;
		if (args.ContainsKey("oncompleteparams"))
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		else
			receiver.SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
	}
}
