// Stand-in for the Unity player loop (UnityEngine): the scene's objects, frames, coroutines, scene loading, resources, input, time and saved prefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// What the Unity player holds: filled by the start, run in frames.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static bool quit;
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		internal static List<Object> toDestroy = new List<Object> ();
		internal static string levelToLoad;
		static List<Routine> routines = new List<Routine> ();
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		// A prefab held in Resources takes no part in the scene.
		public static void Resource (string path, Object obj)
		{
			resources [path] = obj;
			if (obj is GameObject prefab) {
				MakeAsset (prefab);
			}
		}

		static void MakeAsset (GameObject prefab)
		{
			prefab.asset = true;
			objects.Remove (prefab);
			foreach (Transform child in prefab.transform.children) {
				MakeAsset (child.gameObject);
			}
		}

		public static void Run (float seconds)
		{
			// Every frame lasts a fixed 0.02 seconds here, while Unity's frame times vary.
			for (int i = 0; i < Math.Round (seconds / 0.02f) && !quit; i++) {
				Frame (0.02f);
			}
		}

		static void Frame (float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> live = objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour behaviour in live) {
				Wake (behaviour);
				if (!behaviour.started) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in live) {
				if (behaviour.gameObject.activeInHierarchy) {
					Call (behaviour, "Update");
				}
			}
			foreach (Routine routine in routines.ToList ()) {
				// A routine goes on while its owner is inactive, unlike Unity, which stops an
				// object's coroutines when it is deactivated.
				if (routine.owner.destroyed) {
					routines.Remove (routine);
				} else if (routine.frame < frame && Time.time >= routine.until) {
					Step (routine);
				}
			}
			// Only game objects are removed; a component passed to Destroy is dropped, while Unity
			// would remove it.
			foreach (GameObject gone in toDestroy.OfType<GameObject> ().ToList ()) {
				Remove (gone);
			}
			toDestroy.Clear ();
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				foreach (GameObject root in objects.Where (g => g.transform.parent is null).ToList ()) {
					Remove (root);
				}
				Application.loadedLevelName = level;
				scenes [level] ();
			}
		}

		static void Remove (GameObject gone)
		{
			if (gone.destroyed) {
				return;
			}
			foreach (Transform child in gone.transform.children.ToList ()) {
				Remove (child.gameObject);
			}
			foreach (Component component in gone.components) {
				if (component is MonoBehaviour behaviour && behaviour.awoken && gone.activeInHierarchy) {
					// Only OnDisable is sent, never OnDestroy, unlike Unity, which sends both.
					Call (behaviour, "OnDisable");
				}
				component.destroyed = true;
			}
			gone.destroyed = true;
			gone.transform.parent = null;
			objects.Remove (gone);
		}

		internal static void Wake (Component component)
		{
			if (component is MonoBehaviour behaviour && !behaviour.awoken) {
				behaviour.awoken = true;
				Call (behaviour, "Awake");
				Call (behaviour, "OnEnable");
			}
		}

		internal static void WakeAll (GameObject g)
		{
			foreach (Component component in g.components) {
				Wake (component);
			}
			foreach (Transform child in g.transform.children) {
				WakeAll (child.gameObject);
			}
		}

		// Calls a message method as Unity does: private ones and base classes' too.
		internal static void Call (object target, string method)
		{
			for (Type type = target.GetType (); type != null; type = type.BaseType) {
				MethodInfo found = type.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (found != null) {
					// An exception here ends the whole run, where Unity logs it and goes on with
					// other scripts.
					found.Invoke (target, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add (routine);
			Step (routine);
		}

		static void Step (Routine routine)
		{
			if (!routine.body.MoveNext ()) {
				routines.Remove (routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frame;
			routine.until = wait == null ? 0 : Time.time + wait.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName;

		// Takes effect at the end of the frame.
		public static void LoadLevel (string name) { Engine.levelToLoad = name; }

		public static void Quit () { Engine.quit = true; }
	}

	public static class Resources
	{
		public static Object Load (string path, Type systemTypeInstance)
		{
			Object found;
			return Engine.resources.TryGetValue (path, out found) && systemTypeInstance.IsInstanceOfType (found) ? found : null;
		}
	}

	public static class Input
	{
		public static bool GetKey (KeyCode key) { return Engine.keys.Contains (key); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	// Kept in a small file in the working folder, so that they outlast a restart.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> saved;

		static Dictionary<string, int> Saved {
			get {
				if (saved == null) {
					saved = File.Exists (file) ? File.ReadAllLines (file).Select (line => line.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
				}
				return saved;
			}
		}

		public static int GetInt (string key, int defaultValue)
		{
			int value;
			return Saved.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Saved [key] = value;
			// Each SetInt rewrites the file at once; Unity writes changes on PlayerPrefs.Save or
			// at quit.
			File.WriteAllLines (file, Saved.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll ()
		{
			Saved.Clear ();
			File.Delete (file);
		}
	}
}
