// Stand-in for the iTween plug-in: the moves and turns that the scripts start, run linearly in scaled time.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3[] path;
	Quaternion from;
	Vector3 by;
	float time, done;
	bool pingpong, back;
	string oncomplete;

	public static Hashtable Hash (params object[] args) {
		var h = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Hashtable args) => Begin (target, args).path = (Vector3[])args["path"];

	public static void MoveAdd (GameObject target, Hashtable args) {
		var at = target.transform.position;
		Begin (target, args).path = new[] { at, at + Amount (args) };
	}

	public static void RotateAdd (GameObject target, Hashtable args) => Turn (target, args, Amount (args));
	public static void RotateBy (GameObject target, Hashtable args) => Turn (target, args, Amount (args) * 360);

	static void Turn (GameObject target, Hashtable args, Vector3 by) {
		var t = Begin (target, args);
		t.from = target.transform.rotation;
		t.by = by;
	}

	static Vector3 Amount (Hashtable args) => new Vector3 (Get (args, "x", 0), Get (args, "y", 0), Get (args, "z", 0));
	static float Get (Hashtable args, string key, float none) => args[key] == null ? none : Convert.ToSingle (args[key]);

	/// <summary>
	/// Apart from path and x, y, z, only time, loopType and oncomplete are read, so easetype is
	/// ignored and a path runs in straight segments, where iTween eases by default and curves
	/// through the nodes.
	/// </summary>
	static iTween Begin (GameObject target, Hashtable args) {
		var t = target.AddComponent<iTween> ();
		t.time = Get (args, "time", 1);
		t.pingpong = (string)args["loopType"] == "pingpong";
		t.oncomplete = (string)args["oncomplete"];
		return t;
	}

	void Update () {
		done = Math.Min (done + Time.deltaTime, time);
		float f = back ? 1 - done / time : done / time;
		if (path != null) {
			float s = f * (path.Length - 1);
			int i = Math.Min ((int)s, path.Length - 2);
			transform.position = Vector3.Lerp (path[i], path[i + 1], s - i);
		} else {
			transform.rotation = from * Quaternion.Euler (by * f);
		}
		if (done < time - 1e-4f) return;
		if (pingpong) {
			back = !back;
			done = 0;
		} else {
			Destroy (this);
		}
		if (oncomplete != null) gameObject.SendMessage (oncomplete);
	}
}

public class iTweenPath : MonoBehaviour {
	public string pathName;
	public Vector3[] nodes;

	public static Vector3[] GetPath (string requestedName) => Engine.Live<iTweenPath> ().First (p => p.pathName == requestedName).nodes;
}
