// Stand-in for iTween: each tween puts its end state in place at once, then sends "oncomplete" to
// "oncompletetarget" (or the tweened object). No easing, delay or loop.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Reads only "x", "y" and "z"; a "position", "scale" or "rotation" entry, which iTween accepts, is
/// ignored here and the current value is kept.
/// </summary>
public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i].ToString().ToLower()] = args[i + 1];
		return hash;
	}

	public static void ScaleFrom(GameObject target, Hashtable args) { Complete(target, args); }

	public static void MoveFrom(GameObject target, Hashtable args) { Complete(target, args); }

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		target.transform.localScale = Pick(args, target.transform.localScale);
		Complete(target, args);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		if (Local(args)) t.localPosition = Pick(args, t.localPosition);
		else t.position = Pick(args, t.position);
		Complete(target, args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 angles = Pick(args, Local(args) ? t.localRotation.eulerAngles : t.eulerAngles);
		if (Local(args)) t.localRotation = Quaternion.Euler(angles.x, angles.y, angles.z);
		else t.rotation = Quaternion.Euler(angles.x, angles.y, angles.z);
		Complete(target, args);
	}

	static bool Local(Hashtable args) { return args.ContainsKey("islocal") && (bool)args["islocal"]; }

	static Vector3 Pick(Hashtable args, Vector3 v)
	{
		return new Vector3(Get(args, "x", v.x), Get(args, "y", v.y), Get(args, "z", v.z));
	}

	static float Get(Hashtable args, string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

	static void Complete(GameObject target, Hashtable args)
	{
		string message = args["oncomplete"] as string;
		if (message != null) ((args["oncompletetarget"] as GameObject) ?? target).SendMessage(message);
	}
}
