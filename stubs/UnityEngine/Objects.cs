// Stand-in for the Unity engine, which can't be had here: scene objects, components, the
// transform tree and behaviours with their messages, coroutines and delayed calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SN = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;
		public virtual string name { get => ownName; set => ownName = value; }
		/// <summary>
		/// Only this bool test treats a destroyed object as gone; unlike Unity, where == null is
		/// true for a destroyed object, == here compares references, so it stays false.
		/// </summary>
		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		public static GameObject Instantiate (GameObject original)
		{
			var copy = original.Copy (null);
			foreach (var g in copy.transform.Tree ())
				g.Wake ();
			return copy;
		}

		public static void Destroy (Object o)
		{
			if (o is GameObject g) {
				g.transform.parent = null;
				foreach (var each in g.transform.Tree ().ToList ())
					Engine.Remove (each);
			}
			// Destroys at once and sends no OnDestroy or OnDisable, where Unity waits until the
			// end of the frame and sends both.
			o.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal readonly bool inScene;
		public bool activeSelf { get; private set; } = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			inScene = !Engine.building;
			if (inScene)
				Engine.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!inScene || was == activeInHierarchy)
				return;
			// Deactivating stops the subtree's coroutines but sends no OnDisable, which Unity does
			// send.
			foreach (var g in transform.Tree ())
				if (!value)
					Engine.Stop (g);
				else if (g.activeInHierarchy)
					g.Wake ();
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			if (inScene && activeInHierarchy)
				Wake (c);
			return c;
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);

		internal GameObject Copy (Transform parent)
		{
			var g = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			foreach (var c in components) {
				// A memberwise copy, so a field that pointed into the original hierarchy still
				// points at the original object; Unity remaps such references to the copy.
				var k = (Component) c.Clone ();
				k.gameObject = g;
				g.components.Add (k);
			}
			foreach (var child in transform.children)
				child.gameObject.Copy (g.transform);
			return g;
		}

		// Awake once, then OnEnable, for the behaviours of an object that is active in the scene.
		internal void Wake ()
		{
			if (activeInHierarchy)
				foreach (var c in components.ToList ())
					Wake (c);
		}

		static void Wake (Component c)
		{
			if (!(c is MonoBehaviour m))
				return;
			if (!m.awake) {
				m.awake = true;
				m.Send ("Awake");
			}
			m.Send ("OnEnable");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal object Clone () => MemberwiseClone ();
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		Transform up;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Keeps the world position and rotation, as Unity does.
		public Transform parent {
			get => up;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				up?.children.Remove (this);
				up = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Transform root => up == null ? this : up.root;
		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];

		public Vector3 position {
			get => up == null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up == null ? value : Quaternion.Inverse (up.rotation) * (value - up.position);
		}

		public Quaternion rotation {
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : Quaternion.Inverse (up.rotation) * value;
		}

		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler (value.x, value.y, value.z);
		}

		public Vector3 forward => rotation * new Vector3 (0, 0, 1);

		public Matrix4x4 worldToLocalMatrix => new Matrix4x4 { m = SN.Matrix4x4.CreateTranslation (-position.Num) * SN.Matrix4x4.CreateFromQuaternion (Quaternion.Inverse (rotation).q) };

		public void Translate (float x, float y, float z) => Translate (new Vector3 (x, y, z));
		public void Translate (Vector3 move, Space relativeTo = Space.Self) => position = position + (relativeTo == Space.Self ? rotation * move : move);
		public void Rotate (float x, float y, float z) => localRotation = localRotation * Quaternion.Euler (x, y, z);

		public void LookAt (Transform target)
		{
			Vector3 d = target.position - position;
			rotation = Quaternion.Euler (-MathF.Atan2 (d.y, MathF.Sqrt (d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, MathF.Atan2 (d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		internal IEnumerable<GameObject> Tree () => children.ToList ().SelectMany (c => c.Tree ()).Prepend (gameObject);
	}

	public class MonoBehaviour : Component
	{
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo> ();
		internal bool awake, started;

		/// <summary>
		/// Returns nothing here; Unity's StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) => Engine.Run (this, routine, null);
		public void StartCoroutine (string methodName) => Engine.Run (this, (IEnumerator) Method (methodName, false).Invoke (this, null), methodName);
		public void StopCoroutine (string methodName) => Engine.routines.RemoveAll (r => r.owner == this && r.name == methodName);
		public void Invoke (string methodName, float time) => Engine.invokes.Add ((this, methodName, Engine.now + time));
		public void CancelInvoke (string methodName) => Engine.invokes.RemoveAll (i => i.owner == this && i.name == methodName);

		MethodInfo Method (string name, bool withArgument)
		{
			var key = (GetType (), name, withArgument);
			if (!methods.TryGetValue (key, out var m))
				methods [key] = m = GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == (withArgument ? 1 : 0));
			return m;
		}

		// A message, found by name; an inactive or destroyed object gets none. A script's
		// exception is printed and the frame goes on, as in Unity.
		internal void Send (string message, object argument = null)
		{
			var m = Method (message, argument != null);
			if (m == null || destroyed || !gameObject.activeInHierarchy)
				return;
			try {
				m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new [] { argument }, null);
			} catch (Exception e) {
				Engine.Event ("error " + GetType ().Name + "." + message + ": " + e.GetType ().Name + ": " + e.Message);
			}
		}
	}
}
