// Stand-in for Unity's physics: Rigidbody integrated each fixed step, colliders, raycasts answered by EngineHost.RaycastProvider.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 _origin, _direction;
		public Ray(Vector3 origin, Vector3 direction) { _origin = origin; _direction = direction.normalized; }
		public Vector3 origin { get { return _origin; } set { _origin = value; } }
		public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
		public override string ToString() { return "Origin: " + _origin + ", Dir: " + _direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public struct LayerMask
	{
		int _mask;
		public int value { get { return _mask; } set { _mask = value; } }
		public static implicit operator int(LayerMask m) { return m._mask; }
		public static implicit operator LayerMask(int v) { return new LayerMask { _mask = v }; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();

		static bool Cast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default(RaycastHit);
			RaycastHit? h = EngineHost.RaycastProvider?.Invoke(ray, maxDistance, layerMask);
			if (h == null || h.Value.distance > maxDistance) return false;
			hit = h.Value; return true;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(ray, out hitInfo, maxDistance, layerMask); }
		// a sphere cast asks the host about its centre ray (the host knows no shapes)
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }

		// one fixed step for every live, active, non-kinematic body
		internal static void Step(float dt)
		{
			bodies.RemoveAll(b => b._destroyed || b.gameObject == null);
			foreach (Rigidbody b in bodies)
				if (b.gameObject.activeInHierarchy) b.Integrate(dt);
		}
	}

	public sealed class Rigidbody : Component
	{
		Vector3 _velocity, _angularVelocity, _accel, _dv, _angAccel, _dw;
		public float mass = 1f, angularDrag = 0.05f;
		public bool isKinematic;
		public Rigidbody() { Physics.bodies.Add(this); }

		public Vector3 velocity { get { return _velocity; } set { _velocity = value; } }
		public Vector3 angularVelocity { get { return _angularVelocity; } set { _angularVelocity = value; } }

		// Force and Acceleration act over the next step; Impulse and VelocityChange at once (in the next step)
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			float m = mass > 0f ? mass : 1f;
			switch (mode) { case ForceMode.Force: _accel += f / m; break; case ForceMode.Acceleration: _accel += f; break; case ForceMode.Impulse: _dv += f / m; break; default: _dv += f; break; }
		}
		public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * f, mode); }
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
		{
			float inv = 1f / Mathf.Max(mass, 1E-4f);	// a unit inertia tensor
			switch (mode) { case ForceMode.Force: _angAccel += t * inv; break; case ForceMode.Acceleration: _angAccel += t; break; case ForceMode.Impulse: _dw += t * inv; break; default: _dw += t; break; }
		}
		public void AddExplosionForce(float force, Vector3 pos, float radius, float upwards = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 c = transform.position, d = c - pos;	// the centre of mass at the body's origin
			float dist = d.magnitude;
			if (radius > 0f && dist > radius) return;
			if (upwards != 0f) { d = c - (pos - Vector3.up * upwards); }
			float k = radius > 0f ? 1f - dist / radius : 1f;
			AddForce((dist > 1E-5f ? d.normalized : Vector3.up) * force * k, mode);
		}

		internal void Integrate(float dt)
		{
			if (isKinematic) { _accel = _dv = _angAccel = _dw = Vector3.zero; return; }
			_velocity += _dv + (_accel + Physics.gravity) * dt;	// every body falls under gravity
			_angularVelocity += _dw + _angAccel * dt;
			_accel = _dv = _angAccel = _dw = Vector3.zero;
			_angularVelocity *= Mathf.Max(0f, 1f - angularDrag * dt);
			if (_angularVelocity.magnitude > 7f) _angularVelocity = _angularVelocity.normalized * 7f;	// Unity's default limit of the angular speed
			Transform t = transform;
			t.position += _velocity * dt;
			float w = _angularVelocity.magnitude;
			if (w > 1E-6f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, _angularVelocity) * t.rotation;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return gameObject != null ? gameObject.GetComponentInParent<Rigidbody>() : null; } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}
	public class SphereCollider : Collider { }

	// what OnCollisionEnter/Stay/Exit receive; the host fills it in
	public class Collision
	{
		public Collider collider { get; set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public GameObject gameObject { get { Rigidbody r = rigidbody; return r != null ? r.gameObject : collider != null ? collider.gameObject : null; } }
	}
}
