// A stand-in for the engine, not the engine: bodies, boxes, rays and the camera, as far as the game's scripts use them.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	// Mass 1 and no gravity: stones roll on the floor.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + (mode == ForceMode.Impulse ? force : force * Time.deltaTime); }
		// Spin only; the path is unchanged.
		public void AddTorque(float x, float y, float z) { angularVelocity = angularVelocity + new Vector3(x, y, z); }
	}

	// An axis-aligned box of size around the object's position; every collider acts as a trigger.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position;
			return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y && Math.Abs(d.z) * 2 < size.z + other.size.z;
		}

		// Distance along the ray to the box, or infinity.
		internal float Cross(Ray ray)
		{
			float near = 0, far = Mathf.Infinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { transform.position.x, transform.position.y, transform.position.z }, s = { size.x, size.y, size.z };
			for (int i = 0; i < 3; i++)
			{
				float a = (c[i] - s[i] / 2 - o[i]) / d[i], b = (c[i] + s[i] / 2 - o[i]) / d[i];
				if (float.IsNaN(a) || float.IsNaN(b))
					return Mathf.Infinity;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : Mathf.Infinity;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction * (1 / MathF.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z));
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest collider box the ray crosses.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject g in Host.Live())
			{
				Collider box = (Collider)g.GetComponent(typeof(Collider));
				float distance = box == null ? Mathf.Infinity : box.Cross(ray);
				if (distance < Mathf.Infinity && distance <= nearest)
				{
					nearest = distance;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	// Looks along +z, unrotated, in perspective.
	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f;
		public float fieldOfView = 60;

		public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g == null ? null : (Camera)g.GetComponent(typeof(Camera)); } }

		// The direction through a screen pixel (origin bottom-left), one unit deep.
		Vector3 Through(Vector3 p)
		{
			float tan = MathF.Tan(fieldOfView * MathF.PI / 360);
			return new Vector3((p.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, (p.y / Screen.height * 2 - 1) * tan, 1);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + Through(position) * position.z; }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, Through(position)); }
	}
}
