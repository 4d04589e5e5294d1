// Stand-in for the Unity engine's physics (UnityEngine), not a physics engine: rigidbodies fall
// to a floor at y = 0 that holds them with friction, colliders are boxes along the axes, and
// overlaps send the engine's messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; } = true;
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }

		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.zero; } }
		internal Vector3 Min { get { return transform.position + Center - Size / 2; } }
		internal Vector3 Max { get { return transform.position + Center + Size / 2; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);

		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2;

		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return new Vector3(radius * 2, height, radius * 2); } }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

		// The nearest active collider that the ray enters within maxDistance; a box that holds the
		// origin is left out.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			foreach (Collider collider in Active<Collider>()) {
				float enter = 0, exit = maxDistance;
				float[] min = { collider.Min.x, collider.Min.y, collider.Min.z }, max = { collider.Max.x, collider.Max.y, collider.Max.z };
				for (int i = 0; i < 3 && enter <= exit; i++) {
					if (direction[i] == 0) {
						if (origin[i] < min[i] || origin[i] > max[i]) enter = float.MaxValue;
						continue;
					}
					float a = (min[i] - origin[i]) / direction[i], b = (max[i] - origin[i]) / direction[i];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter > 0 && enter <= exit && enter <= nearest) {
					nearest = enter;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}

		// Moves the rigidbodies, then sends the messages of the contacts that began or ended.
		internal static void Step(float deltaTime)
		{
			foreach (Rigidbody body in Active<Rigidbody>()) {
				if (body.useGravity) body.velocity += gravity * deltaTime;
				Vector3 position = body.transform.position + body.velocity * deltaTime;
				if (position.y <= 0) {
					position.y = 0;
					// The floor's friction slows what slides on it, by up to 0.6 g.
					Vector3 slide = new Vector3(body.velocity.x, 0, body.velocity.z);
					float speed = slide.magnitude, slowed = Math.Max(0, speed - 0.6f * -gravity.y * deltaTime);
					body.velocity = speed > 0 ? slide * (slowed / speed) : slide;
				}
				body.transform.position = position;
			}
			Collider[] colliders = Active<Collider>();
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)) continue;
					if (!Live(a) || !Live(b) || !Overlap(a, b)) continue;
					touching.Add((a, b));
					if (_touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.SendMessage("OnTriggerEnter", b);
						b.gameObject.SendMessage("OnTriggerEnter", a);
					} else {
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			}
			foreach ((Collider a, Collider b) in _touching) {
				if (touching.Contains((a, b)) || !Live(a) || !Live(b) || !(a.isTrigger || b.isTrigger)) continue;
				a.gameObject.SendMessage("OnTriggerExit", b);
				b.gameObject.SendMessage("OnTriggerExit", a);
			}
			_touching = touching;
		}

		static T[] Active<T>() where T : Component
		{
			return GameObject._scene.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents(typeof(T))).Cast<T>().ToArray();
		}

		static bool Live(Collider collider) { return collider && collider.gameObject.activeInHierarchy; }

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
			return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
		}
	}
}
