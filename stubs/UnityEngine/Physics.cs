// Stand-in for the game engine (UnityEngine): plain physics. Sphere, box and capsule colliders from their
// transforms, rigid bodies moved by velocity and forces, push-out from solid colliders, trigger and
// collision messages, raycasts with layer masks. Not the engine's solver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.gameObject.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		public Bounds bounds { get { Vector3 e = Extents(); Vector3 c = WorldCenter(); return new Bounds(c, e * 2); } }
		internal virtual Vector3 WorldCenter() => transform.position;
		internal virtual Vector3 Extents() => Vector3.zero;
		/// <summary>The shape's core (a segment, a point, or for boxes its centre) and the radius around it.</summary>
		internal virtual void Core(out Vector3 a, out Vector3 b, out float r) { a = b = transform.position; r = 0; }
		internal virtual bool IsBox => false;
		internal virtual Vector3 ClosestPoint(Vector3 p) { Core(out Vector3 a, out Vector3 b, out float r); Vector3 c = Physics.OnSegment(a, b, p); Vector3 d = p - c; return d.magnitude <= r ? p : c + d.normalized * r; }
		internal virtual bool RayHit(Ray ray, out float dist, out Vector3 normal)
		{
			// capsule/sphere: march the ray against the swept sphere
			Core(out Vector3 a, out Vector3 b, out float r);
			dist = 0; normal = Vector3.zero;
			float best = float.MaxValue;
			// A capsule is tested as nine spheres spaced along its axis, so a thin ray can pass
			// between them, unlike Unity, which tests the exact capsule.
			int n = (b - a).magnitude < 1e-4f ? 1 : 9;
			for (int i = 0; i < n; i++)
			{
				Vector3 c = n == 1 ? a : Vector3.Lerp(a, b, i / (float)(n - 1));
				Vector3 oc = ray.origin - c;
				float bb = Vector3.Dot(oc, ray.direction), cc = Vector3.Dot(oc, oc) - r * r, disc = bb * bb - cc;
				if (disc < 0) continue;
				float t = -bb - (float)Math.Sqrt(disc);
				// A ray starting inside a sphere or capsule hits it at distance 0 in this stub,
				// whereas Unity raycasts do not detect colliders that contain the ray's origin.
				if (t < 0) t = cc <= 0 ? 0 : -bb + (float)Math.Sqrt(disc);
				if (t >= 0 && t < best) { best = t; normal = (ray.GetPoint(t) - c).normalized; }
			}
			dist = best;
			return best < float.MaxValue;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		float R => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Max(Math.Abs(transform.lossyScale.y), Math.Abs(transform.lossyScale.z)));
		internal override Vector3 WorldCenter() => transform.TransformPoint(center);
		internal override Vector3 Extents() => Vector3.one * R;
		internal override void Core(out Vector3 a, out Vector3 b, out float r) { a = b = WorldCenter(); r = R; }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public int direction = 1;
		internal override Vector3 WorldCenter() => transform.TransformPoint(center);
		internal override Vector3 Extents() { Core(out Vector3 a, out Vector3 b, out float r); return Vector3.Max(a - b, b - a) / 2 + Vector3.one * r; }
		internal override void Core(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = transform.lossyScale;
			float axisScale = Math.Abs(s[direction]);
			float other = Math.Max(Math.Abs(s[(direction + 1) % 3]), Math.Abs(s[(direction + 2) % 3]));
			r = radius * other;
			float half = Math.Max(0, height * axisScale / 2 - r);
			Vector3 axis = Vector3.zero; axis[direction] = 1;
			Vector3 d = transform.rotation * axis * half, c = WorldCenter();
			a = c - d; b = c + d;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override bool IsBox => true;
		internal override Vector3 WorldCenter() => transform.TransformPoint(center);
		Vector3 Half => Vector3.Scale(size, transform.lossyScale) / 2;
		internal override Vector3 Extents()
		{
			Vector3 h = Half, e = Vector3.zero;
			Quaternion q = transform.rotation;
			Vector3 x = q * new Vector3(h.x, 0, 0), y = q * new Vector3(0, h.y, 0), z = q * new Vector3(0, 0, h.z);
			for (int i = 0; i < 3; i++) e[i] = Math.Abs(x[i]) + Math.Abs(y[i]) + Math.Abs(z[i]);
			return e;
		}
		internal override void Core(out Vector3 a, out Vector3 b, out float r) { a = b = WorldCenter(); r = 0; }
		Vector3 Local(Vector3 p) => Quaternion.Inverse(transform.rotation) * (p - WorldCenter());
		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 l = Local(p), h = Half;
			for (int i = 0; i < 3; i++) l[i] = Mathf.Clamp(l[i], -Math.Abs(h[i]), Math.Abs(h[i]));
			return WorldCenter() + transform.rotation * l;
		}
		internal override bool RayHit(Ray ray, out float dist, out Vector3 normal)
		{
			Vector3 o = Local(ray.origin), d = Quaternion.Inverse(transform.rotation) * ray.direction, h = Half;
			float tmin = 0, tmax = float.MaxValue; int axis = -1; float sign = 0;
			dist = 0; normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				float hi = Math.Abs(h[i]);
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < -hi || o[i] > hi) return false; continue; }
				float t1 = (-hi - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				float s = -1;
				if (t1 > t2) { (t1, t2) = (t2, t1); s = 1; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			// A ray starting inside a box also hits it at distance 0 here, unlike Unity, which
			// skips colliders that contain the origin.
			dist = tmin;
			Vector3 n = Vector3.zero;
			if (axis >= 0) n[axis] = sign;
			normal = transform.rotation * n;
			return true;
		}
	}

	/// <summary>
	/// Mesh colliders ignore sharedMesh and convex and act as boxes of their size field, unlike
	/// Unity, which collides against the mesh's shape.
	/// </summary>
	public class MeshCollider : BoxCollider
	{
		public Mesh sharedMesh;
		public bool convex;
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 c, Vector3 s) { center = c; size = s; }
		public Vector3 extents => size / 2;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic, detectCollisions = true;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		internal Vector3 force;
		public bool freezeRotation
		{
			get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
			set => constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation;
		}
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		/// <summary>
		/// Moves the transform at once, unlike Unity, which moves the body during the next physics
		/// step.
		/// </summary>
		public void MovePosition(Vector3 p) => transform.position = p;
		public void MoveRotation(Quaternion q) => transform.rotation = q;
		public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddForce(Vector3 f, ForceMode m)
		{
			if (isKinematic) return;
			switch (m)
			{
				case ForceMode.Force: force += f / mass; break;
				case ForceMode.Acceleration: force += f; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				default: velocity += f; break;
			}
		}
		public void AddRelativeForce(Vector3 f) => AddForce(transform.rotation * f);
		public void AddRelativeForce(Vector3 f, ForceMode m) => AddForce(transform.rotation * f, m);
		/// <summary>
		/// Both AddTorque overloads do nothing here, whereas Unity adds to the body's angular
		/// velocity.
		/// </summary>
		public void AddTorque(Vector3 t) { }
		public void AddTorque(Vector3 t, ForceMode m) { }
		public void AddExplosionForce(float f, Vector3 at, float radius) => AddExplosionForce(f, at, radius, 0);
		/// <summary>
		/// The upwards argument is ignored, and the push is an impulse scaled by distance to the
		/// body's position; Unity uses the upwards modifier and ForceMode.Force by default, and
		/// applies full force at any distance when the radius is 0.
		/// </summary>
		public void AddExplosionForce(float f, Vector3 at, float radius, float upwards)
		{
			Vector3 d = position - at;
			if (d.magnitude < radius) AddForce(d.normalized * f * (1 - d.magnitude / radius), ForceMode.Impulse);
		}
		public void Sleep() => velocity = angularVelocity = Vector3.zero;
		/// <summary>
		/// Does nothing here, unlike Unity, which wakes a sleeping body.
		/// </summary>
		public void WakeUp() { }
		/// <summary>
		/// Sleep state here is only "velocity is zero", whereas Unity tracks sleep separately,
		/// using energy thresholds.
		/// </summary>
		public bool IsSleeping() => velocity == Vector3.zero;

		internal void Integrate(float dt)
		{
			if (isKinematic) { force = Vector3.zero; return; }
			Vector3 acc = force + (useGravity ? Physics.gravity : Vector3.zero);
			force = Vector3.zero;
			velocity += acc * dt;
			if (drag > 0) velocity *= Math.Max(0, 1 - drag * dt);
			for (int i = 0; i < 3; i++) if (((int)constraints & (2 << i)) != 0) velocity[i] = 0;
			if (velocity != Vector3.zero) transform.position += velocity * dt;
			// Angular drag is never applied and each frozen rotation axis is ignored unless all
			// three are frozen, unlike Unity, which damps spin and freezes axes one by one.
			if (angularVelocity != Vector3.zero && (constraints & RigidbodyConstraints.FreezeRotation) != RigidbodyConstraints.FreezeRotation)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.attachedRigidbody;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = -5;
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static readonly bool[,] ignoredLayers = new bool[32, 32];
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { ignored.Clear(); Array.Clear(ignoredLayers, 0, ignoredLayers.Length); touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		public static void IgnoreCollision(Collider a, Collider b) => IgnoreCollision(a, b, true);
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); } else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}
		public static void IgnoreLayerCollision(int a, int b) => IgnoreLayerCollision(a, b, true);
		public static void IgnoreLayerCollision(int a, int b, bool ignore) { ignoredLayers[a, b] = ignore; ignoredLayers[b, a] = ignore; }
		public static bool GetIgnoreLayerCollision(int a, int b) => ignoredLayers[a, b];

		internal static Vector3 OnSegment(Vector3 a, Vector3 b, Vector3 p)
		{
			Vector3 ab = b - a;
			float l = Vector3.Dot(ab, ab);
			return l < 1e-10f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
		}

		static List<Collider> all = new List<Collider>();
		static int allVersion = -1;
		// the colliders of active objects, gathered again only when objects come, go or change activity
		static IEnumerable<Collider> Live()
		{
			if (allVersion != Engine.version)
			{
				all = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();
				allVersion = Engine.version;
			}
			return all.Where(c => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy).ToList();
		}

		/// <summary>Overlap of two colliders: the push (normal * depth) that moves a out of b.</summary>
		internal static bool Overlap(Collider a, Collider b, out Vector3 push)
		{
			push = Vector3.zero;
			if (a.IsBox && b.IsBox)
			{
				// Two boxes are compared by their world-aligned bounds, so rotated boxes collide
				// as their larger enclosing boxes, unlike Unity, which tests the oriented boxes.
				Bounds x = a.bounds, y = b.bounds;
				float best = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float o1 = y.max[i] - x.min[i], o2 = x.max[i] - y.min[i];
					if (o1 <= 0 || o2 <= 0) return false;
					float d = Math.Min(o1, o2);
					if (d < best) { best = d; push = Vector3.zero; push[i] = o1 < o2 ? o1 : -o2; }
				}
				return true;
			}
			if (a.IsBox) { bool r = Overlap(b, a, out push); push = -push; return r; }
			a.Core(out Vector3 a0, out Vector3 a1, out float ra);
			Vector3 pa, pb;
			if (b.IsBox)
			{
				pa = a0; pb = b.ClosestPoint(a0);
				for (int i = 0; i <= 8; i++)
				{
					Vector3 s = Vector3.Lerp(a0, a1, i / 8f), c = b.ClosestPoint(s);
					if ((s - c).sqrMagnitude < (pa - pb).sqrMagnitude) { pa = s; pb = c; }
				}
				Vector3 d = pa - pb;
				if (d.magnitude >= ra) return false;
				Vector3 n = d.magnitude > 1e-5f ? d.normalized : (pa - b.WorldCenter()).normalized;
				push = n * (ra - d.magnitude);
				return true;
			}
			b.Core(out Vector3 b0, out Vector3 b1, out float rb);
			pa = a0; pb = OnSegment(b0, b1, a0);
			for (int i = 0; i < 4; i++) { pa = OnSegment(a0, a1, pb); pb = OnSegment(b0, b1, pa); }
			Vector3 dd = pa - pb;
			float dist = dd.magnitude;
			if (dist >= ra + rb) return false;
			push = (dist > 1e-5f ? dd / dist : Vector3.up) * (ra + rb - dist);
			return true;
		}

		internal static void Step(float dt)
		{
			List<Collider> cols = Live().ToList();
			Rigidbody[] bodies = cols.Select(c => c.attachedRigidbody).ToArray();	// each collider's body, once a step
			foreach (Rigidbody r in bodies.Concat(Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()))
				.Where(r => r != null).Distinct().ToList())
				r.Integrate(dt);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			var events = new List<(Collider a, Collider b, bool trigger, Vector3 push)>();
			// broad phase: each collider's world box, once a step
			Bounds[] boxes = cols.Select(c => c.bounds).ToArray();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (ra == null && rb == null || ra == rb) continue;
					if (!Touch(boxes[i], boxes[j])) continue;
					if (ignored.Contains((a, b)) || ignoredLayers[a.gameObject.layer, b.gameObject.layer]) continue;
					if (!Overlap(a, b, out Vector3 push)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					bool da = ra != null && !ra.isKinematic && ra.detectCollisions, db = rb != null && !rb.isKinematic && rb.detectCollisions;
					if (!trigger && !da && !db) continue;	// kinematic or static alone: no contact and no OnCollision message
					now.Add((a, b));
					events.Add((a, b, trigger, push));
					if (trigger) continue;
					float share = da && db ? rb.mass / (ra.mass + rb.mass) : 1;	// the lighter body moves the more
					Vector3 n = push.normalized;
					if (da) { ra.transform.position += push * share; float v = Vector3.Dot(ra.velocity, n); if (v < 0) ra.velocity -= n * v; }
					if (db) { rb.transform.position -= push * (da ? 1 - share : 1); float v = Vector3.Dot(rb.velocity, n); if (v > 0) rb.velocity -= n * v; }
				}
			foreach (var e in events)
			{
				bool was = touching.Contains((e.a, e.b));
				string stage = was ? "Stay" : "Enter";
				Raise(e.a, e.b, e.trigger, stage, e.push);
				Raise(e.b, e.a, e.trigger, stage, -e.push);
			}
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList())
			{
				if (p.Item1.destroyed || p.Item2.destroyed) continue;
				bool trigger = p.Item1.isTrigger || p.Item2.isTrigger;
				Raise(p.Item1, p.Item2, trigger, "Exit", Vector3.zero);
				Raise(p.Item2, p.Item1, trigger, "Exit", Vector3.zero);
			}
			touching = now;
		}

		static bool Touch(Bounds x, Bounds y) =>
			x.min.x <= y.max.x && y.min.x <= x.max.x && x.min.y <= y.max.y && y.min.y <= x.max.y && x.min.z <= y.max.z && y.min.z <= x.max.z;

		static void Raise(Collider self, Collider other, bool trigger, string stage, Vector3 push)
		{
			object arg = trigger ? other : (object)new Collision
			{
				collider = other,
				relativeVelocity = (self.attachedRigidbody?.velocity ?? Vector3.zero) - (other.attachedRigidbody?.velocity ?? Vector3.zero),
				contacts = new[] { new ContactPoint { point = other.ClosestPoint(self.WorldCenter()), normal = push.normalized, thisCollider = self, otherCollider = other } }
			};
			string m = (trigger ? "OnTrigger" : "OnCollision") + stage;
			if (self.destroyed || !self.gameObject.activeInHierarchy) return;
			Engine.Send(self.gameObject, m, arg);
			Rigidbody r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject) Engine.Send(r.gameObject, m, arg);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hit, float dist) => Raycast(ray, out hit, dist, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hit, float dist, int mask)
		{
			hit = default;
			float best = dist;
			bool any = false;
			foreach (Collider c in Live())
			{
				if ((mask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.RayHit(ray, out float d, out Vector3 n) && d <= best)
				{
					best = d; any = true;
					hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = n };
				}
			}
			return any;
		}
		public static bool Raycast(Ray ray, float dist) => Raycast(ray, out _, dist, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, float dist, int mask) => Raycast(ray, out _, dist, mask);
		public static bool Raycast(Vector3 o, Vector3 d) => Raycast(new Ray(o, d), out _, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Vector3 o, Vector3 d, float dist) => Raycast(new Ray(o, d), out _, dist, DefaultRaycastLayers);
		public static bool Raycast(Vector3 o, Vector3 d, float dist, int mask) => Raycast(new Ray(o, d), out _, dist, mask);
		public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit) => Raycast(new Ray(o, d), out hit, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float dist) => Raycast(new Ray(o, d), out hit, dist, DefaultRaycastLayers);
		public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float dist, int mask) => Raycast(new Ray(o, d), out hit, dist, mask);
		public static RaycastHit[] RaycastAll(Ray ray, float dist, int mask) =>
			Live().Where(c => (mask & (1 << c.gameObject.layer)) != 0).Select(c => (c, ok: c.RayHit(ray, out float d, out Vector3 n), d, n))
				.Where(x => x.ok && x.d <= dist).Select(x => new RaycastHit { collider = x.c, distance = x.d, point = ray.GetPoint(x.d), normal = x.n }).ToArray();
		public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers);
		public static RaycastHit[] RaycastAll(Vector3 o, Vector3 d, float dist, int mask) => RaycastAll(new Ray(o, d), dist, mask);
		public static Collider[] OverlapSphere(Vector3 p, float r) => OverlapSphere(p, r, DefaultRaycastLayers);
		public static Collider[] OverlapSphere(Vector3 p, float r, int mask) =>
			Live().Where(c => (mask & (1 << c.gameObject.layer)) != 0 && (c.ClosestPoint(p) - p).magnitude <= r).ToArray();
	}
}
