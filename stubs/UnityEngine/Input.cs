// Stand-in for the Unity engine's input and application (UnityEngine): the keyboard is what the
// stand-in's own setters press, and quitting only raises a flag of the stand-in's own.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public static class Input
	{
		static Dictionary<string, float> _axes = new Dictionary<string, float>();
		static HashSet<string> _keys = new HashSet<string>();

		public static float GetAxis(string axisName) { return _axes.GetValueOrDefault(axisName); }
		public static bool GetKey(string name) { return _keys.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(key.ToString().ToLowerInvariant()); }

		// The stand-in's own: tilts an axis, from -1 to 1.
		public static void SetAxis(string axisName, float value) { _axes[axisName] = value; }

		// The stand-in's own: presses or releases a key.
		public static void SetKey(string name, bool down)
		{
			if (down) _keys.Add(name);
			else _keys.Remove(name);
		}

		internal static void Reset()
		{
			_axes.Clear();
			_keys.Clear();
		}
	}

	public static class Application
	{
		// The stand-in's own: true once Quit was asked.
		public static bool quitAsked { get; internal set; }

		public static void Quit() { quitAsked = true; }
	}
}
