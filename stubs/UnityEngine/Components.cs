// Stand-in for the Unity engine, which can't be had here: physics as unrotated boxes, the camera's
// ray, and the components the scripts read and set (renderers, texts, sound, animation).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public Vector3 center, size = new Vector3 (1, 1, 1);
		public bool isTrigger;

		internal float Low (int axis) => transform.position [axis] + center [axis] - size [axis] / 2;
		internal float High (int axis) => transform.position [axis] + center [axis] + size [axis] / 2;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
	}

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		// Overlapping pairs exchange trigger messages every frame, or a collision when they meet.
		internal static void Step ()
		{
			var all = Engine.Active<Collider> ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (Enumerable.Range (0, 3).All (k => all [i].Low (k) < all [j].High (k) && all [j].Low (k) < all [i].High (k)))
						now.Add ((all [i], all [j]));
			// Unlike Unity, no Rigidbody is needed and boxes ignore rotation; a trigger pair gets
			// OnTriggerStay from its first overlapping frame, with no OnTriggerEnter.
			foreach (var (a, b) in now)
				if (a.isTrigger || b.isTrigger)
					Exchange (a, b, "OnTriggerStay");
				else if (!touching.Contains ((a, b)))
					Exchange (a, b, "OnCollisionEnter");
			foreach (var (a, b) in touching.Except (now).ToList ())
				if ((a.isTrigger || b.isTrigger) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
					Exchange (a, b, "OnTriggerExit");
			touching = now;
		}

		static void Exchange (Collider a, Collider b, string message)
		{
			foreach (var (self, other) in new [] { (a, b), (b, a) })
				foreach (var m in self.gameObject.components.OfType<MonoBehaviour> ().ToList ())
					m.Send (message, message == "OnCollisionEnter" ? new Collision { collider = other } : other);
		}

		// The nearest active box the ray enters.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float best = float.MaxValue;
			foreach (var c in Engine.Active<Collider> ()) {
				float near = 0, far = float.MaxValue;
				for (int k = 0; k < 3 && near <= far; k++) {
					float o = ray.origin [k], d = ray.direction [k];
					if (Math.Abs (d) < 1e-6f) {
						if (o <= c.Low (k) || o >= c.High (k))
							far = -1;
						continue;
					}
					float t1 = (c.Low (k) - o) / d, t2 = (c.High (k) - o) / d;
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (near <= far && near < best) {
					best = near;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();

		// One world unit a pixel, from the camera's position along its forward.
		public Ray ScreenPointToRay (Vector3 pos) => new Ray (transform.position + transform.rotation * new Vector3 (pos.x, pos.y, 0), transform.forward);
	}

	public class Animation : Component
	{
		public bool isPlaying;
		/// <summary>
		/// Play only sets isPlaying, which then stays true; nothing is animated.
		/// </summary>
		public bool Play () => isPlaying = true;
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color (1, 1, 1, 1);
		public bool enabled = true;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// Logs a sound event instead of playing the clip.
		/// </summary>
		public void PlayOneShot (AudioClip clip) => Engine.Event ("sound " + clip?.name);
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		float fill = 1;
		public Color color = new Color (1, 1, 1, 1);
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01 (value); }
	}
}
