// A stand-in for the engine, not the engine: objects, components and scripts, as far as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// Copies the original's object with all its components and puts the copy in the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = (GameObject)source.MemberwiseClone();
			copy.name = source.name + "(Clone)";
			copy.components = new List<Component>();
			foreach (Component c in source.components)
			{
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			copy.transform.position = position;
			Host.scene.Add(copy);
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		// The object leaves the scene at the end of the frame.
		public static void Destroy(Object obj) { Host.doomed.Add(obj); }
	}

	public partial class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public void SetActive(bool value) { active = value; }

		public static GameObject Find(string name) { return Host.Live().Find(g => g.name == name); }
		public static GameObject FindWithTag(string tag) { return Host.Live().Find(g => g.tag == tag); }

		// Calls the method on every script of the object; one that returns IEnumerator runs as a coroutine.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour script)
					received |= Host.Call(script, methodName, value);
			if (!received)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public GUIText guiText { get { return gameObject.guiText; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs at once to its first yield.
		public void StartCoroutine(IEnumerator routine) { Host.Resume(this, routine); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
