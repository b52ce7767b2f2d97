// Replacement for iTween: a tween is a component on its target that moves one value over scaled time
// after its delay, lands exactly on the end value and then sends oncomplete to oncompletetarget
// (else to the target). All tweens run linearly.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	float delay, time, elapsed;
	bool running, shake;
	Func<Vector3> get;
	Action<Vector3> set;
	Vector3 from, to, amount;
	Vector3[] path;
	bool relative;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Launch(target, args, () => t.eulerAngles, v => t.eulerAngles = v).to = (Vector3)args["rotation"];
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Launch(target, args, () => t.localScale, v => t.localScale = v).to = (Vector3)args["scale"];
	}

	// Along the path's points, from where the target stands.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		iTween tween = Launch(target, args, () => t.position, v => t.position = v);
		tween.path = (Vector3[])args["path"];
		tween.to = tween.path[tween.path.Length - 1];
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		iTween tween = Launch(target, args, () => t.position, v => t.position = v);
		tween.amount = (Vector3)args["amount"];
		tween.relative = true;
	}

	// Shakes by up to the amount, less as time runs out, and ends where it started; a second shake
	// while one runs is dropped.
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		if (Array.Exists(target.GetComponents<iTween>(), running => running.shake)) {
			return;
		}
		Transform t = target.transform;
		iTween tween = Launch(target, args, () => t.position, v => t.position = v);
		tween.amount = (Vector3)args["amount"];
		tween.shake = true;
	}

	/// <summary>
	/// Lays the texture over the screen, clear; CameraFadeTo sets how much it covers.
	/// </summary>
	public static GameObject CameraFadeAdd(Texture2D texture)
	{
		GameObject fade = GameObject.Find("iTween Camera Fade");
		if (fade == null) {
			fade = new GameObject("iTween Camera Fade");
			fade.AddComponent<CameraFade>();
		}
		fade.GetComponent<CameraFade>().texture = texture;
		return fade;
	}

	public static void CameraFadeTo(Hashtable args)
	{
		GameObject fade = GameObject.Find("iTween Camera Fade");
		if (fade == null) {
			return;
		}
		CameraFade c = fade.GetComponent<CameraFade>();
		Launch(fade, args, () => new Vector3(c.amount, 0, 0), v => c.amount = v.x).to = new Vector3(Convert.ToSingle(args["amount"]), 0, 0);
	}

	static iTween Launch(GameObject target, Hashtable args, Func<Vector3> get, Action<Vector3> set)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
		tween.get = get;
		tween.set = set;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) {
			return;
		}
		if (!running) {
			running = true;
			from = get();
			if (relative) {
				to = from + amount;
			}
			if (shake) {
				to = from;
			}
		}
		float done = time > 0 ? (elapsed - delay) / time : 1;
		if (done >= 1) {
			set(to);
			Destroy(this);
			if (oncomplete != null) {
				oncompletetarget.SendMessage(oncomplete);
			}
			return;
		}
		if (shake) {
			float left = 1 - done;
			set(from + new Vector3(amount.x * Shake(), amount.y * Shake(), amount.z * Shake()) * left);
		} else if (path != null) {
			float along = done * path.Length;
			int leg = (int)along;
			set(Vector3.Lerp(leg == 0 ? from : path[leg - 1], path[leg], along - leg));
		} else {
			set(Vector3.Lerp(from, to, done));
		}
	}

	static float Shake()
	{
		return UnityEngine.Random.Range(-100, 101) / 100f;
	}

	// A tween stops with its object, so a recycled copy comes back without it.
	void OnDisable()
	{
		Destroy(this);
	}
}

/// <summary>
/// The screen overlay that CameraFadeAdd lays: amount 0 is clear, 1 covers the screen.
/// </summary>
public class CameraFade : MonoBehaviour
{
	public Texture2D texture;
	public float amount;
}
