// Stand-in for Unity's physics: a non-kinematic body moves under gravity and rolls to a stop on the ground;
// overlapping sphere and capsule colliders send collision messages; a trigger box sends OnTriggerExit.
// No collision response: the game moves the ball itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider { public float radius = 0.5f; }

	// Stands upright from the object's position.
	public class CapsuleCollider : Collider { public float radius = 0.5f, height = 2; }

	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
	}

	static class Physics
	{
		const float Gravity = 9.81f, RollingFriction = 3f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();

		internal static void Clear() { touching.Clear(); inside.Clear(); }

		internal static void Step()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject g in Engine.objects)
			{
				if (!g.activeInHierarchy) continue;
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body && !body.isKinematic) Move(body);
				foreach (Component c in g.components)
					if (c is Collider col && col.enabled) colliders.Add(col);
			}
			Collide(colliders);
			Triggers(colliders);
		}

		static void Move(Rigidbody body)
		{
			SphereCollider sphere = body.GetComponent<SphereCollider>();
			float ground = sphere ? sphere.radius : 0, dt = Time.deltaTime;
			Vector3 v = body.velocity, p = body.transform.position;
			v.y -= Gravity * dt;
			p += v * dt;
			if (p.y <= ground)
			{
				p.y = ground;
				v.y = v.y < -2 ? -v.y * 0.4f : 0;
				Vector3 flat = new Vector3(v.x, 0, v.z);
				float speed = Math.Max(0, flat.magnitude - RollingFriction * dt);
				flat = flat.normalized * speed;
				v = new Vector3(flat.x, v.y, flat.z);
			}
			body.velocity = v;
			body.transform.position = p;
		}

		static void Collide(List<Collider> colliders)
		{
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
			{
				SphereCollider ball = a as SphereCollider;
				if (ball == null || ball.isTrigger) continue;
				foreach (Collider b in colliders)
				{
					// Messages go out whether or not either object has a Rigidbody; Unity needs a
					// non-kinematic one on at least one side.
					if (b.isTrigger || b.gameObject == a.gameObject || b is BoxCollider || !Touches(ball, b)) continue;
					now.Add((a, b));
					string message = touching.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
					if (a && b) a.gameObject.SendMessage(message, new Collision { collider = b, rigidbody = b.GetComponent<Rigidbody>() });
					if (a && b) b.gameObject.SendMessage(message, new Collision { collider = a, rigidbody = a.GetComponent<Rigidbody>() });
				}
			}
			// Pairs that part get no OnCollisionExit here; Unity sends one.
			touching = now;
		}

		static bool Touches(SphereCollider ball, Collider other)
		{
			Vector3 c = ball.transform.position, p = other.transform.position;
			SphereCollider sphere = other as SphereCollider;
			if (sphere) return (c - p).magnitude <= ball.radius + sphere.radius;
			CapsuleCollider capsule = (CapsuleCollider)other;
			Vector3 nearest = new Vector3(p.x, Mathf.Clamp(c.y, p.y, p.y + capsule.height), p.z);
			return (c - nearest).magnitude <= ball.radius + capsule.radius;
		}

		static void Triggers(List<Collider> colliders)
		{
			foreach (Collider t in colliders)
			{
				BoxCollider box = t as BoxCollider;
				if (box == null || !box.isTrigger) continue;
				Vector3 centre = box.transform.position + box.center;
				foreach (Collider c in colliders)
				{
					if (c.isTrigger || c.gameObject == box.gameObject) continue;
					// Tests only the other object's position, against an unrotated, unscaled box;
					// Unity overlaps the shapes, with the box turned and scaled.
					Vector3 d = c.transform.position - centre;
					bool within = Math.Abs(d.x) <= box.size.x / 2 && Math.Abs(d.y) <= box.size.y / 2 && Math.Abs(d.z) <= box.size.z / 2;
					if (within) inside.Add((box, c));
					else if (inside.Remove((box, c)))
					{
						box.gameObject.SendMessage("OnTriggerExit", c);
						c.gameObject.SendMessage("OnTriggerExit", box);
					}
				}
			}
		}
	}
}
