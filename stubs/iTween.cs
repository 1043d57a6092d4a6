// Stand-in for the iTween plug-in: a small working replacement of MoveTo on local positions, run by the Unity stand-in's frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInSine, easeOutSine }

	Vector3 from, to;
	float time, elapsed;
	EaseType easeType;
	string oncomplete;
	GameObject oncompletetarget;
	bool moving;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) {
			table [args [i]] = args [i + 1];
		}
		return table;
	}

	// A new move of the same object takes the place of the one it is making.
	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween> ();
		if (tween == null) {
			tween = target.AddComponent<iTween> ();
		}
		tween.from = target.transform.localPosition;
		tween.to = (Vector3)args ["position"];
		tween.time = (float)args ["time"];
		tween.easeType = (EaseType)args ["easetype"];
		tween.oncomplete = args ["oncomplete"] as string;
		tween.oncompletetarget = args ["oncompletetarget"] as GameObject ?? target;
		tween.elapsed = 0;
		tween.moving = true;
	}

	void Update ()
	{
		if (!moving) {
			return;
		}
		elapsed += Time.deltaTime;
		float t = Math.Min (elapsed / time, 1);
		float k = easeType == EaseType.easeInSine ? 1 - MathF.Cos (t * MathF.PI / 2) : MathF.Sin (t * MathF.PI / 2);
		transform.localPosition = t >= 1 ? to : new Vector3 (from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
		if (t >= 1) {
			moving = false;
			if (oncomplete != null) {
				oncompletetarget.SendMessage (oncomplete);
			}
		}
	}
}
