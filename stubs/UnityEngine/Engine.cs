// Stand-in for the Unity engine, which can't be had here: the frame loop, time, input, player
// prefs, resources and scene loading, with the few members a host needs to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 1 / 30f;
		public static TextWriter Out = Console.Out;
		public static readonly List<string> Log = new List<string> ();
		public static readonly List<string> Scenes = new List<string> ();
		public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action> ();
		public static readonly SortedDictionary<string, object> Prefs = new SortedDictionary<string, object> ();
		public static string Scene;
		public static bool Quit;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly List<(MonoBehaviour owner, string name, double at)> invokes = new List<(MonoBehaviour, string, double)> ();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		internal static bool building;
		internal static string pending;
		static long frame;
		internal static double now => frame / 30.0;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public string name;
			public double at;
		}

		public static IEnumerable<GameObject> Roots => objects.Where (g => g.transform.parent == null).ToList ();

		public static void Event (string text)
		{
			Log.Add (text);
			Out.WriteLine (text);
		}

		public static void Register (string path, Object asset) => resources [path] = asset;
		internal static Object Resource (string path) => resources.GetValueOrDefault (path);

		// A prefab is built outside the scene: its objects are not found and its scripts do not wake.
		public static void Prefab (string path, Func<GameObject> build)
		{
			building = true;
			try {
				Register (path, build ());
			} finally {
				building = false;
			}
		}

		static void Clear ()
		{
			foreach (var g in objects.ToList ())
				Remove (g);
			Physics.touching.Clear ();
			pending = null;
		}

		// Every scene object is destroyed, then the host's builder for that scene runs.
		public static void Load (string name)
		{
			Clear ();
			Scene = name;
			Event ("loaded " + name);
			if (Builders.TryGetValue (name, out var build))
				build ();
		}

		public static void Frame ()
		{
			frame++;
			foreach (var m in Active<MonoBehaviour> ().Where (m => !m.started)) {
				m.started = true;
				m.Send ("Start");
			}
			Physics.Step ();
			foreach (var m in Active<MonoBehaviour> ().Where (m => m.started))
				m.Send ("Update");
			foreach (var call in invokes.Where (i => i.at <= now + 1e-6).ToList ())
				if (invokes.Remove (call))
					call.owner.Send (call.name);
			foreach (var r in routines.Where (r => r.at <= now + 1e-6).ToList ())
				if (routines.Contains (r) && !Advance (r))
					routines.Remove (r);
			foreach (var m in Active<MonoBehaviour> ().Where (m => m.started))
				m.Send ("LateUpdate");
			if (pending != null)
				Load (pending);
		}

		public static void Reset ()
		{
			Clear ();
			Scene = null;
			Log.Clear ();
			Prefs.Clear ();
			frame = 0;
			Quit = false;
			Input.Clear ();
			Input.mousePosition = default;
			Screen.width = 800;
			Screen.height = 480;
			AudioListener.pause = false;
			AudioListener.volume = 1;
		}

		// The components of type T on the active objects, as they are now.
		internal static List<T> Active<T> () => objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToList ();

		internal static void Run (MonoBehaviour owner, IEnumerator it, string name)
		{
			var r = new Routine { owner = owner, it = it, name = name };
			if (Advance (r))
				routines.Add (r);
		}

		// Runs a coroutine to its next yield; WaitForSeconds resumes it that much later, anything
		// else on the next frame.
		static bool Advance (Routine r)
		{
			try {
				if (!r.it.MoveNext ())
					return false;
			} catch (Exception e) {
				Event ("error " + r.owner.GetType ().Name + " coroutine: " + e.GetType ().Name + ": " + e.Message);
				return false;
			}
			r.at = now + (r.it.Current is WaitForSeconds w ? w.seconds : Step / 2);
			return true;
		}

		internal static void Stop (GameObject g) => routines.RemoveAll (r => r.owner.gameObject == g);

		internal static void Remove (GameObject g)
		{
			objects.Remove (g);
			g.destroyed = true;
			Stop (g);
			invokes.RemoveAll (i => i.owner.gameObject == g);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time => (float) Engine.now;
		/// <summary>
		/// Here deltaTime is always 1/30 second, however long a frame really takes, unlike Unity's
		/// measured frame time.
		/// </summary>
		public static float deltaTime => Engine.Step;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	/// <summary>
	/// Only Escape exists here, where Unity's KeyCode has many keys.
	/// </summary>
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host feeds these before a frame; they hold until it feeds the next one.
	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), pressed = new HashSet<KeyCode> ();
		public static readonly List<Touch> touches = new List<Touch> ();
		public static bool buttonDown, buttonUp;
		public static Vector3 mousePosition;

		public static bool GetKey (KeyCode key) => held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => pressed.Contains (key);
		/// <summary>
		/// Only button 0 can be down or up in this stub; Unity also reports the other mouse
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => button == 0 && buttonDown;
		public static bool GetMouseButtonUp (int button) => button == 0 && buttonUp;
		public static int touchCount => touches.Count;
		public static Touch GetTouch (int index) => touches [index];

		public static void Clear ()
		{
			held.Clear ();
			pressed.Clear ();
			touches.Clear ();
			buttonDown = buttonUp = false;
		}
	}

	/// <summary>
	/// Values live only in memory for the run, where Unity saves them across runs.
	/// </summary>
	public static class PlayerPrefs
	{
		public static int GetInt (string key) => Engine.Prefs.GetValueOrDefault (key) is int v ? v : 0;
		public static float GetFloat (string key) => Engine.Prefs.GetValueOrDefault (key) is float v ? v : 0f;
		public static string GetString (string key) => Engine.Prefs.GetValueOrDefault (key) as string ?? "";
		public static void SetInt (string key, int value) => Engine.Prefs [key] = value;
		public static void SetFloat (string key, float value) => Engine.Prefs [key] = value;
		public static void SetString (string key, string value) => Engine.Prefs [key] = value;
	}

	public static class Application
	{
		public static int loadedLevel => Engine.Scenes.IndexOf (Engine.Scene);
		public static void LoadLevel (string name) => SceneManagement.SceneManager.LoadScene (name);
		public static void LoadLevel (int index) => SceneManagement.SceneManager.LoadScene (index);
		/// <summary>
		/// Logs the address instead of opening it.
		/// </summary>
		public static void OpenURL (string url) => Engine.Event ("url " + url);

		public static void Quit ()
		{
			// Only sets a flag and logs; the frame in progress goes on, and the host stops reading
			// commands once it sees the flag.
			Engine.Quit = true;
			Engine.Event ("quit");
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Prints through Event with a "log" prefix rather than to a console window.
		/// </summary>
		public static void Log (object message) => Engine.Event ("log " + message);
	}

	public static class Resources
	{
		public static Object Load (string path, Type systemTypeInstance)
		{
			var asset = Engine.Resource (path);
			return systemTypeInstance.IsInstanceOfType (asset) ? asset : null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// Loads at the end of the frame, through the host's builder for that scene.
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) => Engine.pending = sceneName;
		public static void LoadScene (int sceneBuildIndex) => LoadScene (Engine.Scenes [sceneBuildIndex]);
	}
}
