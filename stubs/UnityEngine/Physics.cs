// Plain stand-in for the Unity engine: bodies that keep and integrate their velocities, colliders,
// overlap queries and the terrain's height map. A body with a solid sphere collider over the active
// terrain falls under gravity, is held on the terrain's surface and, while there, rolls as its spin
// gives; every other body has no gravity. Rays and lines hit the terrain alone. No contacts:
// collisions and triggers are events that the host sends (Host.Collide, Host.Trigger).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		private Vector3 angular;
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;
		public float maxAngularVelocity = 7;

		public Vector3 angularVelocity
		{
			get { return angular; }
			set { angular = value.magnitude > maxAngularVelocity ? value.normalized * maxAngularVelocity : value; }
		}

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		private Vector3 Change(Vector3 amount, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return amount * (Time.fixedDeltaTime / mass);
				case ForceMode.Acceleration: return amount * Time.fixedDeltaTime;
				case ForceMode.Impulse: return amount / mass;
				default: return amount;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic) velocity += Change(force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (!isKinematic) angularVelocity = angular + Change(torque, mode);
		}

		/// <summary>Pushes the body away from the centre, more the nearer it is; nothing beyond the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 offset = transform.position - from;
			float distance = (transform.position - explosionPosition).magnitude;
			if (distance > explosionRadius) return;
			AddForce(offset.normalized * (explosionForce * (1 - distance / explosionRadius)), ForceMode.Force);
		}

		public void Sleep()
		{
			velocity = Vector3.zero;
			angular = Vector3.zero;
		}

		/// <summary>How fast a rolling body's velocity along the ground is drawn to what its spin gives, per second.</summary>
		private const float Grip = 10;

		internal void Step(float dt)
		{
			if (isKinematic || destroyed) return;
			SphereCollider sphere = GetComponent<SphereCollider>();
			Terrain terrain = Terrain.activeTerrain;
			bool rolls = sphere && sphere.enabled && !sphere.isTrigger && terrain;
			if (rolls) velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
			if (rolls) Roll(terrain, sphere.radius * transform.localScale.x, dt);
			float degrees = angular.magnitude * dt * Mathf.Rad2Deg;
			if (degrees > 0) transform.rotation = Quaternion.AngleAxis(degrees, angular.normalized) * transform.rotation;
		}

		/// <summary>On or under the surface: lifts the body onto it, takes away velocity into the ground and draws
		/// the velocity along it towards spin × normal × radius.</summary>
		private void Roll(Terrain terrain, float radius, float dt)
		{
			Vector3 p = transform.position;
			float ground = terrain.SampleHeight(p) + terrain.transform.position.y;
			if (p.y > ground + radius + 0.001f) return;
			transform.position = new Vector3(p.x, ground + radius, p.z);
			Vector3 normal = terrain.Normal(p);
			float into = Vector3.Dot(velocity, normal);
			if (into < 0) velocity -= normal * into;
			Vector3 along = velocity - normal * Vector3.Dot(velocity, normal);
			Vector3 rolling = Vector3.Cross(angular, normal) * radius;
			velocity += (rolling - along) * Mathf.Min(1, Grip * dt);
		}
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Collision
	{
		internal Collision(GameObject other, Vector3 relative, Vector3 point)
		{
			gameObject = other;
			relativeVelocity = relative;
			contacts = new[] { new ContactPoint { point = point } };
		}

		public GameObject gameObject { get; private set; }
		public Vector3 relativeVelocity { get; private set; }
		public ContactPoint[] contacts { get; private set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>The enabled colliders whose position lies within the radius.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Host.Objects)
				foreach (Component c in go.components)
					if (c is Collider col && col.enabled && !col.destroyed && (col.transform.position - position).magnitude <= radius)
						found.Add(col);
			return found.ToArray();
		}

		// The terrain's height map is the only geometry that rays and lines can hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			Vector3 point;
			return HitsTerrain(origin, origin + direction.normalized * distance, layerMask, out point);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 point;
			bool hit = HitsTerrain(start, end, layerMask, out point);
			hitInfo = new RaycastHit { point = point };
			return hit;
		}

		/// <summary>Walks the line in steps of at most 0.05 to the first point under the active terrain,
		/// when the terrain object's layer is in the mask.</summary>
		private static bool HitsTerrain(Vector3 start, Vector3 end, int layerMask, out Vector3 point)
		{
			point = Vector3.zero;
			Terrain terrain = Terrain.activeTerrain;
			if (!terrain || (layerMask & (1 << terrain.gameObject.layer)) == 0) return false;
			int steps = System.Math.Max(1, (int)System.Math.Ceiling((end - start).magnitude / 0.05f));
			for (int i = 0; i <= steps; i++)
			{
				point = Vector3.Lerp(start, end, (float)i / steps);
				if (point.y <= terrain.SampleHeight(point) + terrain.transform.position.y) return true;
			}
			point = Vector3.zero;
			return false;
		}
	}

	public class Terrain : Behaviour
	{
		/// <summary>Heights in world units above the terrain's position, rows along z, columns along x.</summary>
		public float[,] heights = new float[1, 1];
		/// <summary>The terrain's extent along x and z from its position.</summary>
		public Vector3 size = new Vector3(100, 0, 100);

		public static Terrain activeTerrain { get { return (Terrain)Host.FindObjectOfType(typeof(Terrain)); } }

		/// <summary>The surface's unit normal under the point, from heights half a unit to either side.</summary>
		internal Vector3 Normal(Vector3 worldPosition)
		{
			Vector3 dx = new Vector3(0.5f, 0, 0), dz = new Vector3(0, 0, 0.5f);
			float slopeX = SampleHeight(worldPosition + dx) - SampleHeight(worldPosition - dx);
			float slopeZ = SampleHeight(worldPosition + dz) - SampleHeight(worldPosition - dz);
			return new Vector3(-slopeX, 1, -slopeZ).normalized;
		}

		/// <summary>The height under the point, relative to the terrain's position, sampled bilinearly.</summary>
		public float SampleHeight(Vector3 worldPosition)
		{
			Vector3 local = worldPosition - transform.position;
			int rows = heights.GetLength(0), columns = heights.GetLength(1);
			float u = Mathf.Clamp01(local.x / size.x) * (columns - 1);
			float v = Mathf.Clamp01(local.z / size.z) * (rows - 1);
			int x0 = (int)u, z0 = (int)v;
			int x1 = System.Math.Min(x0 + 1, columns - 1), z1 = System.Math.Min(z0 + 1, rows - 1);
			float fx = u - x0, fz = v - z0;
			float near = Mathf.Lerp(heights[z0, x0], heights[z0, x1], fx);
			float far = Mathf.Lerp(heights[z1, x0], heights[z1, x1], fx);
			return Mathf.Lerp(near, far, fz);
		}
	}
}
