// Stand-in for the iTween tween library: the calls and hash keys that src/ uses, written from
// them. Each call adds a tween component to the object, which waits "delay", then runs for "time"
// seconds, linearly, and sends "oncomplete" to the object when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private string _method;
	private Hashtable _args;
	private float _startTime;
	private bool _running;
	private Vector3 _from, _to;
	private Quaternion _fromRotation;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// "position": the world position to reach; without it the tween only waits.
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "MoveTo", args); }

	// "x", "y", "z": the Euler angles to reach; axes not named keep theirs.
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "RotateTo", args); }

	// "x", "y", "z": degrees to add, about local axes with "islocal"; "loopType" "loop" repeats it.
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "RotateAdd", args); }

	// A float from "from" to "to", sent each frame as "onupdate".
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "ValueTo", args); }

	// Ends every tween on the object.
	public static void Stop(GameObject target)
	{
		foreach (Component tween in target.GetComponents(typeof(iTween))) Destroy(tween);
	}

	private static void Launch(GameObject target, string method, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._method = method;
		tween._args = args;
		tween._startTime = Time.time;
	}

	private float Number(string key, float missing)
	{
		return _args.ContainsKey(key) ? Convert.ToSingle(_args[key]) : missing;
	}

	private void Update()
	{
		float elapsed = Time.time - _startTime - Number("delay", 0);
		if (elapsed < 0) return;
		if (!_running) {
			// The start value is read when the delay is over.
			_running = true;
			_fromRotation = transform.rotation;
			switch (_method) {
				case "MoveTo":
					_from = transform.position;
					_to = _args.ContainsKey("position") ? (Vector3)_args["position"] : _from;
					break;
				case "RotateTo":
					_from = transform.eulerAngles;
					_to = new Vector3(Number("x", _from.x), Number("y", _from.y), Number("z", _from.z));
					break;
				case "RotateAdd":
					_from = Vector3.zero;
					_to = new Vector3(Number("x", 0), Number("y", 0), Number("z", 0));
					break;
				default:
					_from = new Vector3(Number("from", 0), 0, 0);
					_to = new Vector3(Number("to", 0), 0, 0);
					break;
			}
		}
		float time = Number("time", 1);
		float t = time > 0 ? Math.Min(1, elapsed / time) : 1;
		Vector3 value = _from + (_to - _from) * t;
		if (_method == "MoveTo" && _args.ContainsKey("position")) transform.position = value;
		else if (_method == "RotateTo") transform.eulerAngles = value;
		else if (_method == "RotateAdd") transform.rotation = Equals(_args["islocal"], true) ? _fromRotation * Quaternion.Euler(value) : Quaternion.Euler(value) * _fromRotation;
		else if (_method == "ValueTo" && _args.ContainsKey("onupdate")) gameObject.SendMessage((string)_args["onupdate"], value.x);
		if (t < 1) return;
		if (Equals(_args["loopType"], "loop")) {
			// Again from where it stands.
			_startTime = Time.time;
			_running = false;
			return;
		}
		Destroy(this);
		if (_args.ContainsKey("oncomplete")) gameObject.SendMessage((string)_args["oncomplete"], null);
	}
}
