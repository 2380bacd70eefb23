// Stand-in for the Unity engine: a plain physics step. Colliders are boxes from world position and scale;
// bodies fall, take forces and stop where they would enter another collider; no rotation, bounce or friction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum RigidbodyInterpolation { None, Interpolate }

public class Rigidbody : Component
{
	public float mass = 1;
	public bool isKinematic;
	public RigidbodyInterpolation interpolation;
	public Vector3 velocity;
	internal Vector3 force;
	public void AddForce(Vector3 force) => this.force += force;
}

public class Collider : Component
{
	public bool isTrigger;
	public PhysicMaterial material;
}

public class MeshCollider : Collider { }

public class PhysicMaterial : Object { }

public class CharacterController : Collider
{
	/// <summary>
	/// Moves by the full speed, y included, with no gravity or collision, unlike Unity, which
	/// ignores the y speed and applies gravity.
	/// </summary>
	public void SimpleMove(Vector3 speed) => transform.position += speed * Time.deltaTime;
}

public class FixedJoint : Component
{
	public Rigidbody connectedBody;
}

public class Collision
{
	public Vector3 relativeVelocity;
}

public struct Ray
{
	public Vector3 origin, direction;
}

public struct RaycastHit
{
	public Collider collider;
}

public static class Physics
{
	public static Vector3 gravity = new Vector3(0, -9.81f, 0);

	static List<Collider> Colliders() => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();

	static bool Overlap(Vector3 p, Vector3 size, Collider c)
	{
		Vector3 d = p - c.transform.position, s = c.transform.lossyScale;
		for (var i = 0; i < 3; i++)
			if (MathF.Abs(d[i]) * 2 >= MathF.Abs(size[i]) + MathF.Abs(s[i])) return false;
		return true;
	}

	// The nearest collider box that the ray meets within the distance.
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
	{
		hitInfo = new RaycastHit();
		foreach (var c in Colliders())
		{
			Vector3 o = ray.origin - c.transform.position, s = c.transform.lossyScale;
			float near = 0, far = maxDistance;
			for (var i = 0; i < 3; i++)
			{
				float h = MathF.Abs(s[i]) / 2, t1 = (-h - o[i]) / ray.direction[i], t2 = (h - o[i]) / ray.direction[i];
				near = MathF.Max(near, MathF.Min(t1, t2));
				far = MathF.Min(far, MathF.Max(t1, t2));
			}
			// A box that contains the ray's origin is hit at distance 0, unlike Unity, which does
			// not detect colliders the ray starts inside.
			if (near > far) continue;
			maxDistance = near;
			hitInfo.collider = c;
		}
		return hitInfo.collider != null;
	}

	// A free body moves unless it would enter a collider it did not overlap before: there it stops.
	internal static void Step(float dt)
	{
		if (dt == 0) return;
		var colliders = Colliders();
		foreach (var rb in GameObject.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
		{
			var force = rb.force;
			rb.force = new Vector3();
			if (rb.isKinematic || rb.GetComponent<FixedJoint>()?.connectedBody != null || !rb.gameObject.inScene) continue;
			rb.velocity += (gravity + force * (1 / rb.mass)) * dt;
			var t = rb.transform;
			Vector3 from = t.position, to = from + rb.velocity * dt, size = t.lossyScale;
			var hit = rb.GetComponent<Collider>() == null ? null : colliders.FirstOrDefault(c => !c.isTrigger
				&& !c.transform.IsChildOf(t) && c.gameObject.inScene && Overlap(to, size, c) && !Overlap(from, size, c));
			if (hit == null)
			{
				t.position = to;
				continue;
			}
			var collision = new Collision { relativeVelocity = rb.velocity - (hit.GetComponent<Rigidbody>()?.velocity ?? new Vector3()) };
			rb.velocity = new Vector3();
			// Only OnCollisionStay is sent, unlike Unity, which also sends OnCollisionEnter on
			// first contact.
			rb.gameObject.SendMessage("OnCollisionStay", collision);
			hit.gameObject.SendMessage("OnCollisionStay", collision);
		}
		foreach (var trigger in colliders.Where(c => c.isTrigger && c.gameObject.inScene))
			foreach (var c in colliders)
				if (c != trigger && c.gameObject.inScene && Overlap(trigger.transform.position, trigger.transform.lossyScale, c))
					trigger.gameObject.SendMessage("OnTriggerStay", c);
	}
}
