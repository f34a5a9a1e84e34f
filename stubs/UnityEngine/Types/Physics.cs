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
		public Vector3 GetPoint(float d) { return _origin + _direction * d; }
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
		static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		// the project's own layers (index 8+) are named by the host
		public static readonly string[] names = new string[32];
		public static string LayerToName(int layer) { if (layer < 0 || layer > 31) return ""; return layer < builtin.Length ? builtin[layer] : names[layer] ?? ""; }
		public static int NameToLayer(string name) { for (int i = 0; i < 32; i++) if (!string.IsNullOrEmpty(name) && LayerToName(i) == name) return i; return -1; }
		public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5, AllLayers = -1, IgnoreRaycastLayer = 4;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();

		static bool Cast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default(RaycastHit);
			RaycastHit? h = EngineHost.RaycastProvider?.Invoke(ray, maxDistance, layerMask);
			if (h == null || h.Value.distance > maxDistance) return false;
			hit = h.Value; return true;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Cast(new Ray(origin, direction), out h, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Cast(ray, out h, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(ray, out hitInfo, maxDistance, layerMask); }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Cast(ray, out h, maxDistance, layerMask) ? new[] { h } : new RaycastHit[0]; }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Cast(new Ray(start, end - start), out h, (end - start).magnitude, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) { return Cast(new Ray(start, end - start), out hitInfo, (end - start).magnitude, layerMask); }
		// a sphere cast asks the host about its centre ray (the host knows no shapes)
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(ray, out hitInfo, maxDistance, layerMask); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) { return new Collider[0]; }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { }
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { }

		// one fixed step for every live, active, non-kinematic body
		internal static void Step(float dt)
		{
			bodies.RemoveAll(b => b._destroyed || b.gameObject == null);
			foreach (Rigidbody b in bodies.ToArray())
				if (b.gameObject.activeInHierarchy) b.Integrate(dt);
		}
	}

	public sealed class Rigidbody : Component
	{
		Vector3 _velocity, _angularVelocity, _accel, _dv, _angAccel, _dw;
		bool _sleeping;
		public float mass = 1f, drag = 0f, angularDrag = 0.05f, maxAngularVelocity = 7f, sleepThreshold = 0.005f;
		public bool isKinematic, useGravity = true, detectCollisions = true, freezeRotation;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass, inertiaTensor = Vector3.one;
		public Rigidbody() { Physics.bodies.Add(this); }

		public Vector3 velocity { get { return _velocity; } set { _velocity = value; _sleeping = false; } }
		public Vector3 angularVelocity { get { return _angularVelocity; } set { _angularVelocity = value; _sleeping = false; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * centerOfMass; } }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion q) { transform.rotation = q; }
		public void Sleep() { _sleeping = true; _velocity = _angularVelocity = Vector3.zero; }
		public void WakeUp() { _sleeping = false; }
		public bool IsSleeping() { return _sleeping; }
		public Vector3 GetPointVelocity(Vector3 worldPoint) { return _velocity + Vector3.Cross(_angularVelocity, worldPoint - worldCenterOfMass); }
		public Vector3 GetRelativePointVelocity(Vector3 localPoint) { return GetPointVelocity(transform.position + transform.rotation * localPoint); }

		// Force and Acceleration act over the next step; Impulse and VelocityChange at once (in the next step)
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			_sleeping = false;
			float m = mass > 0f ? mass : 1f;
			switch (mode) { case ForceMode.Force: _accel += f / m; break; case ForceMode.Acceleration: _accel += f; break; case ForceMode.Impulse: _dv += f / m; break; default: _dv += f; break; }
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * f, mode); }
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
		{
			_sleeping = false;
			Vector3 inv = new Vector3(1f / Inertia(inertiaTensor.x), 1f / Inertia(inertiaTensor.y), 1f / Inertia(inertiaTensor.z));
			switch (mode) { case ForceMode.Force: _angAccel += Vector3.Scale(t, inv); break; case ForceMode.Acceleration: _angAccel += t; break; case ForceMode.Impulse: _dw += Vector3.Scale(t, inv); break; default: _dw += t; break; }
		}
		float Inertia(float i) { return Mathf.Max(i * mass, 1E-4f); }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddRelativeTorque(Vector3 t, ForceMode mode = ForceMode.Force) { AddTorque(transform.rotation * t, mode); }
		public void AddForceAtPosition(Vector3 f, Vector3 pos, ForceMode mode = ForceMode.Force) { AddForce(f, mode); AddTorque(Vector3.Cross(pos - worldCenterOfMass, f), mode); }
		public void AddExplosionForce(float force, Vector3 pos, float radius, float upwards = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 c = worldCenterOfMass, d = c - pos;
			float dist = d.magnitude;
			if (radius > 0f && dist > radius) return;
			if (upwards != 0f) { d = c - (pos - Vector3.up * upwards); }
			float k = radius > 0f ? 1f - dist / radius : 1f;
			AddForce((dist > 1E-5f ? d.normalized : Vector3.up) * force * k, mode);
		}

		internal void Integrate(float dt)
		{
			if (isKinematic) { _accel = _dv = _angAccel = _dw = Vector3.zero; return; }
			if (_sleeping) return;
			_velocity += _dv + (_accel + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			_angularVelocity += _dw + _angAccel * dt;
			_accel = _dv = _angAccel = _dw = Vector3.zero;
			_velocity *= Mathf.Max(0f, 1f - drag * dt);
			_angularVelocity *= Mathf.Max(0f, 1f - angularDrag * dt);
			RigidbodyConstraints c = constraints;
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) _velocity.x = 0f;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) _velocity.y = 0f;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) _velocity.z = 0f;
			if (freezeRotation) _angularVelocity = Vector3.zero;
			if ((c & RigidbodyConstraints.FreezeRotationX) != 0) _angularVelocity.x = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationY) != 0) _angularVelocity.y = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) _angularVelocity.z = 0f;
			if (_angularVelocity.magnitude > maxAngularVelocity) _angularVelocity = _angularVelocity.normalized * maxAngularVelocity;
			Transform t = transform;
			t.position += _velocity * dt;
			float w = _angularVelocity.magnitude;
			if (w > 1E-6f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, _angularVelocity) * t.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public Rigidbody attachedRigidbody { get { return gameObject != null ? gameObject.GetComponentInParent<Rigidbody>() : null; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Vector3 ClosestPoint(Vector3 p) { Bounds b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.position + transform.rotation * center, Vector3.Scale(size, transform.lossyScale)); } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center; public float radius = 0.5f;
		public override Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position + transform.rotation * center, Vector3.one * radius * 2f * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)))); } }
	}
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; public int direction = 1; }
	public class MeshCollider : Collider { public Mesh sharedMesh; public bool convex; }
	public class WheelCollider : Collider { public float radius = 0.5f, motorTorque, brakeTorque, steerAngle, rpm; public bool isGrounded; }
	public class PhysicMaterial : Object { public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness; }

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float separation { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	// what OnCollisionEnter/Stay/Exit receive; the host fills it in
	public class Collision
	{
		public Collider collider { get; set; }
		public Vector3 relativeVelocity { get; set; }
		public Vector3 impulse { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public GameObject gameObject { get { Rigidbody r = rigidbody; return r != null ? r.gameObject : collider != null ? collider.gameObject : null; } }
		public Transform transform { get { GameObject g = gameObject; return g != null ? g.transform : null; } }
		public int contactCount { get { return contacts.Length; } }
		public ContactPoint GetContact(int i) { return contacts[i]; }
	}
}
