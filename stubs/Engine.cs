// Stand-in for Unity's player loop (not Unity API): runs the frames, sends the scripts' messages, loads the levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Host: the level builders, the live objects, what the game asked of the phone
		public static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static bool QuitAsked;
		public static string OpenedURL;

		// Frame state
		internal static readonly List<Object> doomed = new List<Object>();
		internal static int levelToLoad = -1;
		private static List<Action> _later = new List<Action>();
		private static readonly List<Routine> _routines = new List<Routine>();
		private static double _time;

		// Routine: a coroutine and what it waits for
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double until;
			public bool endOfFrame;
		}

		// Frame: wake, Start, Update, coroutines, LateUpdate, end-of-frame coroutines, level load, destroy
		public static void Frame()
		{
			_time += Time.deltaTime;
			List<Action> calls = _later;
			_later = new List<Action>();
			calls.ForEach(call => call());
			Wake();
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awake && !b.started))
			{
				behaviour.started = true;
				IEnumerator steps = Call(behaviour, "Start") as IEnumerator;
				if (steps != null)
				{
					Routine routine = new Routine { owner = behaviour, steps = steps };
					_routines.Add(routine);
					Step(routine);
				}
			}
			Send("Update");
			Resume(false);
			Send("LateUpdate");
			Resume(true);
			if (levelToLoad >= 0)
			{
				Load();
			}
			foreach (Object obj in doomed)
			{
				obj.destroyed = true;
				(obj as Component)?.gameObject.components.Remove((Component)obj);
			}
			doomed.Clear();
			Objects.RemoveAll(o => o.destroyed);
			_routines.RemoveAll(r => !r.owner);
		}

		// Run: frames for that many seconds
		public static void Run(float seconds)
		{
			for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
			{
				Frame();
			}
		}

		// Reset: empties it all
		public static void Reset()
		{
			Levels.Clear();
			Objects.Clear();
			doomed.Clear();
			_later.Clear();
			_routines.Clear();
			levelToLoad = -1;
			Application.loadedLevel = 0;
			QuitAsked = false;
			OpenedURL = null;
			AudioListener.volume = 1.0f;
			AudioListener.pause = false;
			Screen.orientation = ScreenOrientation.Unknown;
			Input.deviceOrientation = DeviceOrientation.Unknown;
			Input.keysHeld.Clear();
		}

		// Later: at the start of the next frame
		internal static void Later(Action call)
		{
			_later.Add(call);
		}

		// Method: the message's method, public or private
		internal static MethodInfo Method(MonoBehaviour behaviour, string message)
		{
			return behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		// Call: an exception in a script is written to the console and the frame goes on
		internal static object Call(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = Method(behaviour, message);
			try
			{
				return method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
			}
			catch (Exception e)
			{
				Report(e);
				return null;
			}
		}

		// Report
		private static void Report(Exception e)
		{
			e = e.InnerException ?? e;
			Debug.Log(e.GetType().Name + ": " + e.Message);
		}

		// Behaviours: the enabled scripts of the live objects
		private static List<MonoBehaviour> Behaviours()
		{
			return Objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		// Wake: Awake, once whoever built it has set its fields
		private static void Wake()
		{
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awake))
			{
				behaviour.awake = true;
				Call(behaviour, "Awake");
			}
		}

		// Send
		private static void Send(string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awake))
			{
				Call(behaviour, message, args);
			}
		}

		// Step: runs a coroutine on to its next yield
		private static void Step(Routine routine)
		{
			try
			{
				if (!routine.steps.MoveNext())
				{
					_routines.Remove(routine);
					return;
				}
			}
			catch (Exception e)
			{
				_routines.Remove(routine);
				Report(e);
				return;
			}
			object wait = routine.steps.Current;
			routine.endOfFrame = wait is WaitForEndOfFrame;
			routine.until = _time + (wait is WaitForSeconds ? ((WaitForSeconds)wait).seconds : wait == null ? Time.deltaTime / 2 : 0);
		}

		// Resume: the coroutines whose wait is over
		private static void Resume(bool endOfFrame)
		{
			foreach (Routine routine in _routines.Where(r => r.owner && r.endOfFrame == endOfFrame && _time >= r.until).ToList())
			{
				Step(routine);
			}
		}

		// Load: every object not kept is destroyed, then the level's builder runs
		private static void Load()
		{
			int level = levelToLoad;
			levelToLoad = -1;
			Objects.Where(o => !o.keep).ToList().ForEach(o => o.destroyed = true);
			Objects.RemoveAll(o => o.destroyed);
			Application.loadedLevel = level;
			Levels[level]();
			Wake();
			Send("OnLevelWasLoaded", level);
		}
	}
}
