// A stand-in for the engine, not the engine: the host's side, which is not the engine's API. It builds
// objects, runs frames in the engine's order and takes input, for the example and the tests.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public partial class GameObject
	{
		// Every object has a Transform and starts in the scene.
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public static class Host
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static string levelToLoad;
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// The labels the last OnGUI drew.
		public static List<string> Labels = new List<string>();

		// Everything back to nothing, with the level's name loaded.
		public static void Reset(string level)
		{
			scene.Clear();
			doomed.Clear();
			routines.Clear();
			touching.Clear();
			Labels.Clear();
			PlayerPrefs.entries.Clear();
			Input.keys.Clear();
			Input.buttonDown = Input.buttonUp = false;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = level;
			levelToLoad = null;
		}

		// Kept out of the scene (no calls, no physics, not found) until Instantiate copies it.
		public static GameObject Prefab(GameObject original)
		{
			scene.Remove(original);
			return original;
		}

		// The active objects in the scene.
		public static List<GameObject> Live() { return scene.FindAll(g => g.active && !g.destroyed); }

		public static IDictionary<string, object> Prefs() { return PlayerPrefs.entries; }

		public static void Press(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.buttonDown = true;
		}

		public static void Release(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.buttonUp = true;
		}

		// Held for the next frame.
		public static void Hold(KeyCode key) { Input.keys.Add(key); }

		// The application went to the background.
		public static void Pause()
		{
			foreach (MonoBehaviour script in Scripts())
				Call(script, "OnApplicationPause", true);
		}

		// One frame: physics, Start, Update, coroutines, LateUpdate, OnGUI, then destroys and a level load.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			Step();
			foreach (MonoBehaviour script in Scripts())
				if (!script.started && script.enabled)
				{
					script.started = true;
					Call(script, "Start");
				}
			Each("Update");
			foreach (var r in routines.ToArray())
				if (r.due <= Time.time)
				{
					routines.Remove(r);
					if (!r.owner.destroyed)
						Resume(r.owner, r.routine);
				}
			Each("LateUpdate");
			Labels.Clear();
			Each("OnGUI");
			if (levelToLoad != null)
			{
				doomed.AddRange(scene);
				Application.loadedLevelName = levelToLoad;
				levelToLoad = null;
			}
			foreach (Object o in doomed)
			{
				o.destroyed = true;
				if (o is GameObject g)
				{
					scene.Remove(g);
					g.components.ForEach(c => c.destroyed = true);
				}
			}
			doomed.Clear();
			routines.RemoveAll(r => r.owner.destroyed);
			Input.keys.Clear();
			Input.buttonDown = Input.buttonUp = false;
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject g in Live())
				foreach (Component c in g.components)
					if (c is MonoBehaviour script)
						scripts.Add(script);
			return scripts;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour script in Scripts())
				if (script.started && script.enabled && script.gameObject.active && !script.destroyed)
					Call(script, method);
		}

		// Bodies move by their velocity; boxes that begin to overlap, one of them with a body, both get OnTriggerEnter.
		static void Step()
		{
			List<Collider> boxes = new List<Collider>();
			foreach (GameObject g in Live())
			{
				if (g.rigidbody != null)
					g.transform.position += g.rigidbody.velocity * Time.deltaTime;
				if (g.GetComponent(typeof(Collider)) is Collider box)
					boxes.Add(box);
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Collider a = boxes[i], b = boxes[j];
					if ((a.rigidbody != null || b.rigidbody != null) && a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b)))
					{
						foreach (Component c in a.gameObject.components.ToArray())
							if (c is MonoBehaviour script)
								Call(script, "OnTriggerEnter", b);
						foreach (Component c in b.gameObject.components.ToArray())
							if (c is MonoBehaviour script)
								Call(script, "OnTriggerEnter", a);
					}
				}
			touching = now;
		}

		internal static bool Call(MonoBehaviour script, string method, object value = null)
		{
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null)
				return false;
			object result = m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
			if (result is IEnumerator routine)
				Resume(script, routine);
			return true;
		}

		// Runs to the next yield; a WaitForSeconds resumes once the scaled time has gone on by its seconds.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}
	}
}
