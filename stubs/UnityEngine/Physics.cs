// Part of the plain stand-in of the Unity engine, written for this project: rays, layer masks, box and
// character colliders on the ground plane y = 0, ray and line casts, the camera and the navigation agent.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 dir;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

		public Vector3 origin { get; set; }
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; set; }
	}

	public struct LayerMask
	{
		public int value { get; set; }

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		// The world box that rays test against.
		internal virtual void Box(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	// Axis-aligned in world space around transform.position + center; rotation is ignored.
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.position + center;
			min = c - size / 2f;
			max = c + size / 2f;
		}
	}

	// Tested by rays as a vertical box, 2 * radius wide and height high, around transform.position + center.
	public class CharacterController : Collider
	{
		public float height { get; set; } = 2f;
		public float radius { get; set; } = 0.5f;
		public Vector3 center { get; set; } = new Vector3(0f, 1f, 0f);
		public bool isGrounded { get; private set; }

		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.position + center, half = new Vector3(radius, height / 2f, radius);
			min = c - half;
			max = c + half;
		}

		// Moves freely through other colliders, but its bottom never goes below the ground y = 0.
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			float bottom = p.y + center.y - height / 2f;
			if (bottom < 0f) {
				p.y = height / 2f - center.y;
				bottom = 0f;
			}
			transform.position = p;
			isGrounded = bottom <= 0.01f;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			return Cast(ray.origin, ray.direction, distance, layerMask, out hit);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit)
		{
			return Cast(start, (end - start).normalized, (end - start).magnitude, ~0, out hit);
		}

		// The nearest enabled collider of an active scene object on the mask, skipping those the ray starts in.
		static bool Cast(Vector3 origin, Vector3 direction, float distance, int layerMask, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach (GameObject go in Engine.scene.ToArray()) {
				if (!go.active || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.components.OfType<Collider>()) {
					if (c.destroyed || !c.enabled) continue;
					Vector3 min, max;
					c.Box(out min, out max);
					float t;
					if (Slab(origin, direction, distance, min, max, out t) && t < nearest) {
						nearest = t;
						hit = new RaycastHit { collider = c, point = origin + direction * t };
					}
				}
			}
			return hit.collider != null;
		}

		static bool Slab(Vector3 o, Vector3 d, float distance, Vector3 min, Vector3 max, out float t)
		{
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			t = 0f;
			if (os.Select((v, i) => v >= mins[i] && v <= maxs[i]).All(inside => inside))
				return false;
			float near = 0f, far = distance;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-8f) {
					if (os[i] < mins[i] || os[i] > maxs[i]) return false;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			t = near;
			return true;
		}
	}

	public class Camera : Behaviour
	{
		// Vertical, in degrees.
		public float fieldOfView { get; set; } = 60f;

		public static Camera mainCamera
		{
			get
			{
				return Engine.scene.Where(go => go.active && go.tag == "MainCamera")
					.SelectMany(go => go.components.OfType<Camera>())
					.FirstOrDefault(c => c.enabled && !c.destroyed);
			}
		}

		// A pixel position (from the bottom left) to a ray from the camera; the screen centre looks along +z.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2f) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2f);
			float aspect = (float)Screen.width / Screen.height;
			float x = (2f * position.x / Screen.width - 1f) * tan * aspect;
			float y = (2f * position.y / Screen.height - 1f) * tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f).normalized);
		}
	}

	// Walks straight over the ground (x and z; y is kept) toward its destination, facing where it walks.
	public class NavMeshAgent : Behaviour
	{
		bool walking;

		public float speed { get; set; } = 3.5f;
		public Vector3 destination { get; private set; }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			walking = true;
			return true;
		}

		public void Stop() { walking = false; }

		internal override void EngineUpdate()
		{
			if (!walking) return;
			Vector3 p = transform.position;
			Vector3 way = new Vector3(destination.x - p.x, 0f, destination.z - p.z);
			float left = way.magnitude;
			if (left > 0.1f) {
				float step = Math.Min(speed * Time.deltaTime, left);
				transform.position = p + way / left * step;
				transform.rotation = Quaternion.LookRotation(way);
				left -= step;
			}
			if (left <= 0.1f) walking = false;
		}
	}
}
