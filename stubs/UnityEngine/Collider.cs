// Stand-in for the game engine's Collider and MeshCollider (UnityEngine), written from this
// project's callers.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		/// <summary>Casts the ray against this collider alone; a collider of an inactive object is never hit.</summary>
		public abstract bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance);
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		/// <summary>Added without a mesh, the collider takes the one of the object's MeshFilter, as the engine does.</summary>
		internal override void Awaken()
		{
			if (sharedMesh != null) return;
			MeshFilter filter = GetComponent<MeshFilter>();
			if (filter != null) sharedMesh = filter.sharedMesh;
		}

		/// <summary>
		/// Tests the triangles of sharedMesh, in world space, from the front only. A triangle (a, b, c)
		/// is seen from the front when it winds clockwise as seen from the ray's side, as the engine's
		/// left-handed space has it: then Cross(b - a, c - a) points back towards the ray's origin.
		/// </summary>
		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (sharedMesh == null || !gameObject.active) return false;
			Matrix4x4 m = transform.localToWorldMatrix;
			Vector3[] v = sharedMesh.vertices;
			int[] tris = sharedMesh.triangles;
			bool found = false;
			float nearest = maxDistance;
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				Vector3 a = m.MultiplyPoint3x4(v[tris[i]]);
				Vector3 b = m.MultiplyPoint3x4(v[tris[i + 1]]);
				Vector3 c = m.MultiplyPoint3x4(v[tris[i + 2]]);
				float t;
				if (!Intersect(ray, a, b, c, out t) || t > nearest) continue;
				nearest = t;
				found = true;
				hitInfo.point = ray.origin + ray.direction * t;
				hitInfo.normal = Vector3.Cross(b - a, c - a).normalized;
				hitInfo.distance = t;
				hitInfo.collider = this;
			}
			return found;
		}

		/// <summary>Möller–Trumbore, front faces only; t is the distance along the (unit) direction.</summary>
		static bool Intersect(Ray ray, Vector3 a, Vector3 b, Vector3 c, out float t)
		{
			t = 0;
			Vector3 e1 = b - a;
			Vector3 e2 = c - a;
			if (Vector3.Dot(ray.direction, Vector3.Cross(e1, e2)) >= 0) return false;
			Vector3 p = Vector3.Cross(ray.direction, e2);
			float det = Vector3.Dot(e1, p);
			if (det > -1e-12f && det < 1e-12f) return false;
			float inv = 1 / det;
			Vector3 s = ray.origin - a;
			float u = Vector3.Dot(s, p) * inv;
			if (u < 0 || u > 1) return false;
			Vector3 q = Vector3.Cross(s, e1);
			float w = Vector3.Dot(ray.direction, q) * inv;
			if (w < 0 || u + w > 1) return false;
			t = Vector3.Dot(e2, q) * inv;
			return t >= 0;
		}
	}
}
