// Stand-in for the Unity engine: a plain physics step. Colliders are boxes from world position and scale;
// bodies fall, take forces and stop where they would enter another collider; no rotation, bounce or friction.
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

	public Ray(Vector3 origin, Vector3 direction)
	{
		this.origin = origin;
		this.direction = direction;
	}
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
		return System.Math.Abs(d.x) * 2 < System.Math.Abs(size.x) + System.Math.Abs(s.x)
			&& System.Math.Abs(d.y) * 2 < System.Math.Abs(size.y) + System.Math.Abs(s.y)
			&& System.Math.Abs(d.z) * 2 < System.Math.Abs(size.z) + System.Math.Abs(s.z);
	}

	// The nearest collider box that the ray meets within the distance.
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
	{
		hitInfo = new RaycastHit();
		var best = maxDistance;
		foreach (var c in Colliders())
		{
			Vector3 p = c.transform.position, s = c.transform.lossyScale;
			float near = 0, far = best;
			for (var i = 0; i < 3 && near <= far; i++)
			{
				float o = i == 0 ? ray.origin.x - p.x : i == 1 ? ray.origin.y - p.y : ray.origin.z - p.z;
				float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
				float h = System.Math.Abs(i == 0 ? s.x : i == 1 ? s.y : s.z) / 2;
				if (d == 0) { if (System.Math.Abs(o) > h) far = -1; continue; }
				float t1 = (-h - o) / d, t2 = (h - o) / d;
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			if (near <= far)
			{
				best = near;
				hitInfo.collider = c;
			}
		}
		return hitInfo.collider != null;
	}

	// One step: gravity and forces change the velocity of each free body, which moves unless that would
	// take it into a collider it did not overlap before; there it stops and both get OnCollisionStay.
	// Then each trigger gets OnTriggerStay for each collider it overlaps.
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
			rb.gameObject.SendMessage("OnCollisionStay", collision);
			hit.gameObject.SendMessage("OnCollisionStay", collision);
		}
		foreach (var trigger in colliders.Where(c => c.isTrigger && c.gameObject.inScene))
			foreach (var c in colliders)
				if (c != trigger && c.gameObject.inScene && Overlap(trigger.transform.position, trigger.transform.lossyScale, c))
					trigger.gameObject.SendMessage("OnTriggerStay", c);
	}
}
