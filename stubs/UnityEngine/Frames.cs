// Stand-in for the Unity engine's player loop (UnityEngine): Time, and Frames, the stand-in's own
// frame loop, which the tests and the example call where the engine would run frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Frames._time; } }
		public static float deltaTime { get; internal set; }
	}

	public static class Frames
	{
		internal static double _time;
		internal static int _frame;
		internal static List<Coroutine> _coroutines = new List<Coroutine>();

		// One frame: pending Starts, FixedUpdate, the physics step, Update, coroutines, then destroyed
		// objects leave the scene.
		public static void Step(float deltaTime)
		{
			_time += deltaTime;
			_frame++;
			Time.deltaTime = deltaTime;
			Send(false, "Start");
			Send(true, "FixedUpdate");
			Physics.Step(deltaTime);
			Send(true, "Update");
			foreach (Coroutine coroutine in _coroutines.ToArray()) if (coroutine.Ready) coroutine.Resume();
			_coroutines.RemoveAll(c => c._done);
			foreach (GameObject obj in GameObject._scene) {
				obj._components.RemoveAll(c => c._destroyed);
				obj.transform._children.RemoveAll(c => c._destroyed);
			}
			GameObject._scene.RemoveAll(o => o._destroyed);
		}

		// Frames of 1/60 s for the given time.
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Step(1 / 60f);
		}

		// Adds a component whose inspector values are set before its Awake, as a loaded scene has them.
		public static T Load<T>(GameObject obj, Action<T> inspector) where T : Component
		{
			T component = (T)obj.Attach(typeof(T));
			inspector(component);
			GameObject.AwakePending();
			return component;
		}

		// An empty scene at time 0, with no keys pressed.
		public static void Reset()
		{
			GameObject._scene.Clear();
			_coroutines.Clear();
			_time = 0;
			Physics._touching.Clear();
			Input.Reset();
			Application.quitAsked = false;
			SceneManagement.SceneManager._activeScene = new SceneManagement.Scene();
		}

		internal static void StopInactiveCoroutines()
		{
			foreach (Coroutine coroutine in _coroutines) if (!coroutine._owner.gameObject.activeInHierarchy) coroutine._done = true;
		}

		// To the awoken behaviours, started or not yet, that are still enabled and active when their turn comes.
		static void Send(bool started, string message)
		{
			MonoBehaviour[] behaviours = GameObject._scene.SelectMany(o => o.GetComponents(typeof(MonoBehaviour)))
				.Cast<MonoBehaviour>().Where(b => b._awoken && b._started == started).ToArray();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.enabled || !behaviour.gameObject.activeInHierarchy) continue;
				behaviour._started = true;
				behaviour.Message(message, null);
			}
		}
	}
}
