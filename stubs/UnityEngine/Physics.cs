// A stand-in for the Unity engine, not Unity: vectors, rays, planes, box colliders and the camera's ray,
// with only the members that src/, example/ and tests/ call.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public Vector3 normalized { get { return this * (1 / (float)Math.Sqrt (Dot (this, this))); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		internal float this [int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint (float distance) {
			return origin + direction * distance;
		}
	}

	public struct Plane {
		Vector3 normal, point;

		public Plane (Vector3 inNormal, Vector3 inPoint) {
			normal = inNormal;
			point = inPoint;
		}

		public bool Raycast (Ray ray, out float enter) {	//true when the plane lies ahead of the ray
			float d = Vector3.Dot (ray.direction, normal);
			enter = d == 0 ? 0 : Vector3.Dot (point - ray.origin, normal) / d;
			return enter > 0;
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3 (1, 1, 1);	//centred on the object

		/// <summary>
		/// A ray starting inside the box hits it at distance 0 here; Unity's raycast misses a
		/// collider it starts inside.
		/// </summary>
		internal float Hit (Ray ray) {					//distance to the box, infinity when the ray misses it
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float o = (ray.origin - transform.position) [i], d = ray.direction [i], h = size [i] / 2;
				near = Math.Max (near, Math.Min ((-h - o) / d, (h - o) / d));
				far = Math.Min (far, Math.Max ((-h - o) / d, (h - o) / d));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit) {	//the nearest box collider of an active object
			hit = new RaycastHit ();
			float nearest = float.PositiveInfinity;
			foreach (BoxCollider b in Object.FindObjectsOfType (typeof (BoxCollider)))
				if (b.Hit (ray) < nearest) {
					nearest = b.Hit (ray);
					hit.collider = b;
				}
			return hit.collider != null;
		}
	}

	public static class Screen {
		public static int width = 800, height = 600;	//pixels
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;					//vertical, in degrees

		public Ray ScreenPointToRay (Vector3 p) {		//from the camera's position, looking along +z
			float t = (float)Math.Tan (fieldOfView * Math.PI / 360);
			return new Ray (transform.position, new Vector3 ((2 * p.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * p.y / Screen.height - 1) * t, 1));
		}
	}
}
