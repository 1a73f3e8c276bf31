// Stands in for the Unity engine's physics: rays against mesh colliders and character controllers,
// and a character controller that moves and stops on the ground below it.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Transform transform;
	}

	public abstract class Collider : Component
	{
		// Sets hit and gives true when the ray meets this collider nearer than hit.distance.
		internal abstract bool Cast(Ray ray, ref RaycastHit hit);
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		// The mesh's triangles placed at the transform; a ray meets the front of a triangle only.
		internal override bool Cast(Ray ray, ref RaycastHit hit)
		{
			if (sharedMesh == null || !sharedMesh.Crosses(ray.origin - transform.position, ray.direction, hit.distance))
				return false;
			Vector3[] v = sharedMesh.vertices;
			int[] t = sharedMesh.triangles;
			Vector3 o = ray.origin - transform.position, d = ray.direction;
			bool found = false;
			foreach (int i in sharedMesh.Near(o, d, hit.distance))
			{
				Vector3 a = v[t[i]], e1 = v[t[i + 1]] - a, e2 = v[t[i + 2]] - a;
				Vector3 p = Vector3.Cross(d, e2);
				float det = Vector3.Dot(e1, p);
				if (det < 1e-9f)
					continue;
				Vector3 s = o - a;
				float u = Vector3.Dot(s, p) / det;
				Vector3 q = Vector3.Cross(s, e1);
				float w = Vector3.Dot(d, q) / det;
				float along = Vector3.Dot(e2, q) / det;
				if (u < -1e-4f || w < -1e-4f || u + w > 1.0001f || along < 0 || along >= hit.distance)
					continue;
				hit.distance = along;
				hit.normal = Vector3.Cross(e1, e2).normalized;
				found = true;
			}
			if (found)
			{
				hit.point = ray.origin + d * hit.distance;
				hit.transform = transform;
			}
			return found;
		}
	}

	public class CharacterController : Collider
	{
		public float height = 2, radius = 0.5f;
		public bool isGrounded;

		// A sphere about the position, as large as the longer of height/2 and radius.
		internal override bool Cast(Ray ray, ref RaycastHit hit)
		{
			float size = Math.Max(radius, height / 2);
			Vector3 toRay = ray.origin - transform.position;
			float b = Vector3.Dot(toRay, ray.direction), c = toRay.sqrMagnitude - size * size;
			if (c <= 0 || b * b - c < 0)
				return false;
			float along = -b - (float)Math.Sqrt(b * b - c);
			if (along < 0 || along >= hit.distance)
				return false;
			hit.distance = along;
			hit.point = ray.origin + ray.direction * along;
			hit.normal = (hit.point - transform.position).normalized;
			hit.transform = transform;
			return true;
		}

		// A wall in the way stops the sideways part; the ground below stops the fall.
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position, side = new Vector3(motion.x, 0, motion.z);
			RaycastHit hit = new RaycastHit();
			if (side.magnitude > 0 && !Physics.Nearest<MeshCollider>(new Ray(p, side), side.magnitude + radius, -1, out hit))
				p = p + side;
			float foot = height / 2;
			isGrounded = motion.y <= 0 && Physics.Nearest<MeshCollider>(new Ray(p, new Vector3(0, -1, 0)), foot - motion.y + 0.05f, -1, out hit);
			p.y = isGrounded ? hit.point.y + foot : p.y + motion.y;
			transform.position = p;
		}
	}

	public class Camera : Component
	{
		// Only the middle of the view is asked for: the ray from the camera along its forward.
		public Ray ViewportPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
	}

	public static class Physics
	{
		// The nearest hit among the active colliders, leaving out layer 2 and the collider that the ray starts in.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Nearest<Collider>(ray, distance, 2, out hit); }

		// The nearest collider of type T on an active object outside skipLayer that the ray meets within distance.
		internal static bool Nearest<T>(Ray ray, float distance, int skipLayer, out RaycastHit hit) where T : Collider
		{
			hit = new RaycastHit { distance = distance };
			bool found = false;
			foreach (GameObject go in Engine.Objects.Where(o => o.activeSelf && o.layer != skipLayer))
				foreach (T c in go.components.OfType<T>())
					found |= c.Cast(ray, ref hit);
			return found;
		}

		public static void IgnoreCollision(Collider a, Collider b) { }

		public static void IgnoreLayerCollision(int a, int b) { }
	}
}
