// Stand-in for Unity's physics (Collider, BoxCollider, Rigidbody, Physics, Ray, RaycastHit): not Unity's code.
// Boxes are axis-aligned bounds; bodies move by their velocity, with no gravity and no collisions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		// The world axis-aligned box around the box as the transform places it.
		public override Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2, c = transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, center);
				Vector3 min = c, max = c;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = c + transform.rotation * new Vector3((i & 1) == 0 ? -s.x : s.x, (i & 2) == 0 ? -s.y : s.y, (i & 4) == 0 ? -s.z : s.z);
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds((min + max) / 2, max - min);
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(float x, float y, float z) { velocity += new Vector3(x, y, z) * Time.deltaTime; }
		public void AddRelativeForce(Vector3 force) { velocity += transform.rotation * force * Time.deltaTime; }
		public void AddRelativeTorque(Vector3 torque) { angularVelocity += transform.rotation * torque * Time.deltaTime; }

		internal void Step(float dt)
		{
			if (isKinematic) return;
			transform.position += velocity * dt;
			float angle = angularVelocity.magnitude * dt * 180 / (float)Math.PI;
			if (angle > 0) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit, float.PositiveInfinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(new Ray(origin, direction), out hit, maxDistance); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Nearest(Cast(ray, maxDistance, 0), out hit); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return Cast(new Ray(origin, direction), maxDistance, 0).ToArray(); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit) { return Nearest(Cast(ray, float.PositiveInfinity, radius), out hit); }

		static bool Nearest(List<RaycastHit> hits, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (RaycastHit h in hits) if (hit.collider == null || h.distance < hit.distance) hit = h;
			return hit.collider != null;
		}

		// Every enabled collider of an active object not on layer 2 (Ignore Raycast) whose bounds (grown by radius) the ray enters within max;
		// a box that holds the origin is not hit.
		static List<RaycastHit> Cast(Ray ray, float max, float radius)
		{
			var hits = new List<RaycastHit>();
			foreach (GameObject o in Engine.Active())
				foreach (Component c in o.components)
				{
					Collider col = c as Collider;
					if (col == null || !col.enabled || o.layer == 2) continue;
					Bounds b = col.bounds;
					// Growing the box by the radius treats the sphere as a cube, so near edges and
					// corners a sphere cast hits sooner than Unity's SphereCast would.
					Vector3 lo = b.min - new Vector3(radius, radius, radius), hi = b.max + new Vector3(radius, radius, radius);
					float enter = 0, exit = float.PositiveInfinity;
					float[] o3 = { ray.origin.x, ray.origin.y, ray.origin.z }, d3 = { ray.direction.x, ray.direction.y, ray.direction.z };
					float[] l3 = { lo.x, lo.y, lo.z }, h3 = { hi.x, hi.y, hi.z };
					bool inside = true, miss = false;
					for (int i = 0; i < 3; i++)
					{
						if (o3[i] < l3[i] || o3[i] > h3[i]) inside = false;
						if (d3[i] == 0) { if (o3[i] < l3[i] || o3[i] > h3[i]) miss = true; continue; }
						float t1 = (l3[i] - o3[i]) / d3[i], t2 = (h3[i] - o3[i]) / d3[i];
						enter = Math.Max(enter, Math.Min(t1, t2));
						exit = Math.Min(exit, Math.Max(t1, t2));
					}
					if (inside || miss || enter > exit || enter > max) continue;
					hits.Add(new RaycastHit { collider = col, distance = enter, point = ray.origin + ray.direction * enter });
				}
			return hits;
		}
	}
}
