// Stand-in for the Unity engine's 3D physics (Rigidbody, ForceMode, colliders, Collision, RaycastHit, Physics
// queries): plain. Colliders are spheres or boxes of their transform's scale; a body integrates velocity and
// gravity once a frame, is pushed out of static colliders, sleeps when still, and gets OnCollisionEnter /
// OnTriggerEnter once per contact start. No rotation dynamics, no body-against-body response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }

	public class Rigidbody : Component {
		Vector3 velocityValue;
		bool kinematic;
		internal Vector3 pendingVelocityChange;     // Impulse / mass and VelocityChange, applied at the next step
		internal Vector3 pendingAcceleration;       // Force / mass, applied over the next step
		internal bool sleeping;
		internal float stillTime;                   // game time spent under the sleep threshold
		internal Vector3 restPosition;              // where the body fell asleep: a move from there wakes it

		public Rigidbody() { Physics.Track(this); }

		public Vector3 velocity {
			get { return velocityValue; }
			set {
				velocityValue = kinematic ? Vector3.zero : value;
				if (!kinematic && value.sqrMagnitude > 0f) WakeUp();
			}
		}
		public float mass { get; set; } = 1f;
		public bool useGravity { get; set; } = true;
		public bool detectCollisions { get; set; } = true;
		public bool isKinematic {
			get { return kinematic; }
			set {
				if (kinematic == value) return;
				kinematic = value;
				velocityValue = Vector3.zero;
				pendingVelocityChange = Vector3.zero;
				pendingAcceleration = Vector3.zero;
				WakeUp();
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			if (kinematic) return;
			float m = mass > 0f ? mass : 1f;
			switch (mode) {
				case ForceMode.Force: pendingAcceleration += force / m; break;
				case ForceMode.Impulse: pendingVelocityChange += force / m; break;
				case ForceMode.VelocityChange: pendingVelocityChange += force; break;
			}
			WakeUp();
		}

		public bool IsSleeping() { return sleeping; }
		public void Sleep() {
			sleeping = true;
			velocityValue = Vector3.zero;
			pendingVelocityChange = Vector3.zero;
			pendingAcceleration = Vector3.zero;
			if (gameObject != null) restPosition = transform.position;
		}
		public void WakeUp() { sleeping = false; stillTime = 0f; }
	}

	public class Collider : Component {
		public Collider() { Physics.Track(this); }

		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { return gameObject == null ? null : gameObject.GetComponentInParent<Rigidbody>(); } }

		internal bool Live { get { return !destroyed && enabled && gameObject != null && gameObject.activeInHierarchy; } }
		internal virtual Physics.Shape Shape() {
			return Physics.Shape.Sphere(transform.position, 0.5f * Mathf.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.z)));
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; } = Vector3.zero;
		internal override Physics.Shape Shape() {
			Vector3 h = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			return Physics.Shape.Box(transform.TransformPoint(center), new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z)), transform.rotation);
		}
	}

	/// <summary>Treated as the coin disc: a sphere whose radius is half the larger of the x and z scales.</summary>
	public class MeshCollider : Collider { }

	public class Collision {
		readonly Collider collider;
		internal Collision(Collider collider) { this.collider = collider; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit {
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform {
			get {
				if (collider == null) return null;
				Rigidbody body = collider.attachedRigidbody;
				return body != null ? body.transform : collider.transform;
			}
		}
	}

	public static class Physics {
		const int AllLayers = -1;
		const float SleepEnergy = 0.005f;       // Unity's default sleep threshold (mass-normalised kinetic energy)
		const float SleepDelay = 0.4f;          // seconds under the threshold before a body sleeps
		const float ContactSkin = 0.01f;        // a gap this small still counts as touching
		const float Friction = 0.6f;            // share of the normal velocity removed from the sliding velocity
		const float ContactDamping = 1.5f;      // extra slowing (1/s) of a body sliding on a surface

		static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static readonly List<Collider> colliders = new List<Collider>();
		static readonly Dictionary<long, ContactPair> pairs = new Dictionary<long, ContactPair>();

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		static Physics() { Engine.PhysicsStep = Simulate; }

		internal static void Track(Rigidbody body) { bodies.Add(body); }
		internal static void Track(Collider collider) { colliders.Add(collider); }

		// ---- queries ----
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) {
			return Overlap(Shape.Sphere(position, radius), layerMask);
		}
		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) {
			return Overlap(Shape.Box(center, halfExtents, orientation), layerMask);
		}
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask) {
			return CastAll(Shape.Sphere(origin, radius), direction, maxDistance, layerMask);
		}
		public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance, int layerMask) {
			return CastAll(Shape.Box(center, halfExtents, orientation), direction, maxDistance, layerMask);
		}

		static IEnumerable<Collider> Queryable(int layerMask) {
			colliders.RemoveAll(c => c.destroyed);
			return colliders.Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
		}
		static Collider[] Overlap(Shape shape, int layerMask) {
			return Queryable(layerMask).Where(c => Separation(shape, c.Shape(), out Vector3 n) <= 0f).ToArray();
		}
		static RaycastHit[] CastAll(Shape shape, Vector3 direction, float maxDistance, int layerMask) {
			Vector3 dir = direction.sqrMagnitude > 1e-12f ? direction.normalized : Vector3.zero;
			if (dir == Vector3.zero || float.IsNaN(maxDistance) || maxDistance < 0f) maxDistance = 0f;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Queryable(layerMask)) {
				Shape target = c.Shape();
				if (Separation(shape, target, out Vector3 n0) < 0f) {
					hits.Add(new RaycastHit { collider = c, distance = 0f, point = Vector3.zero, normal = -dir });
					continue;
				}
				if (Sweep(shape, dir, maxDistance, target, out float t, out Vector3 normal)) {
					Shape moved = shape.Moved(dir * t);
					Vector3 point = target.box ? ClosestPointOnBox(target, moved.center) : target.center + normal * target.radius;
					hits.Add(new RaycastHit { collider = c, distance = t, point = point, normal = normal });
				}
			}
			return hits.ToArray();
		}

		/// <summary>Conservative advancement: moves the shape along dir by its gap to the target (a lower bound of
		/// the distance) until they touch. Normal points from the target towards the moving shape.</summary>
		static bool Sweep(Shape shape, Vector3 dir, float maxDistance, Shape target, out float t, out Vector3 normal) {
			t = 0f;
			normal = -dir;
			for (int i = 0; i < 200; i++) {
				float gap = Separation(shape.Moved(dir * t), target, out normal);
				if (gap <= 1e-4f) return t <= maxDistance;
				t += gap;
				if (t > maxDistance) return false;
			}
			return false;
		}

		// ---- shapes ----
		internal struct Shape {
			public bool box;
			public Vector3 center;
			public float radius;
			public Vector3 half;
			public Quaternion rotation;

			public static Shape Sphere(Vector3 center, float radius) { return new Shape { center = center, radius = Math.Abs(radius), rotation = Quaternion.identity }; }
			public static Shape Box(Vector3 center, Vector3 half, Quaternion rotation) {
				return new Shape { box = true, center = center, half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z)), rotation = rotation };
			}
			public Shape Moved(Vector3 by) { Shape s = this; s.center += by; return s; }
			public float Size { get { return box ? Mathf.Max(1e-3f, Mathf.Min(half.x, Mathf.Min(half.y, half.z))) : Mathf.Max(1e-3f, radius); } }
			public Vector3 Axis(int i) { return rotation * (i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward); }
		}

		static float Coord(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		static Vector3 ClosestPointOnBox(Shape b, Vector3 p) {
			Vector3 local = Quaternion.Inverse(b.rotation) * (p - b.center);
			Vector3 q = new Vector3(Mathf.Clamp(local.x, -b.half.x, b.half.x), Mathf.Clamp(local.y, -b.half.y, b.half.y), Mathf.Clamp(local.z, -b.half.z, b.half.z));
			return b.center + b.rotation * q;
		}

		/// <summary>The gap between two shapes: the distance when apart (a lower bound of it for two boxes), minus the
		/// penetration depth when overlapping. normal points from b towards a.</summary>
		internal static float Separation(Shape a, Shape b, out Vector3 normal) {
			if (!a.box && !b.box) {
				Vector3 d = a.center - b.center;
				float dist = d.magnitude;
				normal = dist > 1e-6f ? d / dist : Vector3.up;
				return dist - a.radius - b.radius;
			}
			if (!a.box) return SphereBox(a.center, a.radius, b, out normal);
			if (!b.box) {
				float gap = SphereBox(b.center, b.radius, a, out Vector3 n);
				normal = -n;
				return gap;
			}
			return BoxBox(a, b, out normal);
		}

		static float SphereBox(Vector3 c, float r, Shape b, out Vector3 normal) {
			Vector3 local = Quaternion.Inverse(b.rotation) * (c - b.center);
			Vector3 q = new Vector3(Mathf.Clamp(local.x, -b.half.x, b.half.x), Mathf.Clamp(local.y, -b.half.y, b.half.y), Mathf.Clamp(local.z, -b.half.z, b.half.z));
			Vector3 diff = local - q;
			float dist = diff.magnitude;
			if (dist > 1e-6f) {
				normal = b.rotation * (diff / dist);
				return dist - r;
			}
			// The centre is inside the box: leave by the nearest face.
			int axis = 0;
			float depth = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float d = Coord(b.half, i) - Math.Abs(Coord(local, i));
				if (d < depth) { depth = d; axis = i; }
			}
			float sign = Coord(local, axis) < 0f ? -1f : 1f;
			normal = b.Axis(axis) * sign;
			return -depth - r;
		}

		static float BoxBox(Shape a, Shape b, out Vector3 normal) {
			Vector3[] axesA = { a.Axis(0), a.Axis(1), a.Axis(2) };
			Vector3[] axesB = { b.Axis(0), b.Axis(1), b.Axis(2) };
			List<Vector3> axes = new List<Vector3>(axesA);
			axes.AddRange(axesB);
			foreach (Vector3 x in axesA)
				foreach (Vector3 y in axesB) {
					Vector3 c = Vector3.Cross(x, y);
					if (c.sqrMagnitude > 1e-8f) axes.Add(c.normalized);
				}
			Vector3 d = a.center - b.center;
			float best = float.MinValue;
			normal = Vector3.up;
			for (int k = 0; k < axes.Count; k++) {
				Vector3 l = axes[k];
				float ra = a.half.x * Math.Abs(Vector3.Dot(axesA[0], l)) + a.half.y * Math.Abs(Vector3.Dot(axesA[1], l)) + a.half.z * Math.Abs(Vector3.Dot(axesA[2], l));
				float rb = b.half.x * Math.Abs(Vector3.Dot(axesB[0], l)) + b.half.y * Math.Abs(Vector3.Dot(axesB[1], l)) + b.half.z * Math.Abs(Vector3.Dot(axesB[2], l));
				float along = Vector3.Dot(d, l);
				float gap = Math.Abs(along) - ra - rb;
				// Face axes win ties against edge axes, which give poor push-out directions.
				if (gap > best + (k < 6 ? 0f : 1e-3f)) {
					best = gap;
					normal = along < 0f ? -l : l;
				}
			}
			return best;
		}

		// ---- the step ----
		class ContactPair {
			public Collider a, b;
			public bool trigger;
		}
		struct ContactStart {
			public Collider a, b;
			public bool trigger;
		}

		static long Key(Collider a, Collider b) {
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		static bool BodyLive(Rigidbody body) { return body != null && !body.destroyed && body.gameObject != null && body.gameObject.activeInHierarchy; }

		/// <summary>One physics step, run by the engine once a frame after FixedUpdate.</summary>
		static void Simulate() {
			float dt = Time.fixedDeltaTime * Time.timeScale;
			if (dt <= 0f) return;
			bodies.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);

			List<Collider> live = colliders.Where(c => c.Live).ToList();
			Dictionary<Collider, Rigidbody> owner = new Dictionary<Collider, Rigidbody>();
			foreach (Collider c in live) {
				Rigidbody body = c.attachedRigidbody;
				if (BodyLive(body)) owner[c] = body;
			}
			HashSet<Collider> liveSet = new HashSet<Collider>(live);

			// Pairs whose collider went away end; a body resting on it wakes up.
			foreach (KeyValuePair<long, ContactPair> p in pairs.ToList()) {
				if (liveSet.Contains(p.Value.a) && liveSet.Contains(p.Value.b)) continue;
				pairs.Remove(p.Key);
				foreach (Collider c in new[] { p.Value.a, p.Value.b })
					if (owner.TryGetValue(c, out Rigidbody body)) body.WakeUp();
			}

			HashSet<long> touched = new HashSet<long>();
			HashSet<Rigidbody> scanned = new HashSet<Rigidbody>();
			List<ContactStart> starts = new List<ContactStart>();

			foreach (Rigidbody body in bodies.ToList()) {
				if (!BodyLive(body)) continue;
				List<Collider> own = live.Where(c => owner.TryGetValue(c, out Rigidbody o) && o == body).ToList();
				if (body.sleeping && !body.isKinematic) {
					if (body.transform.position != body.restPosition) body.WakeUp();
					else continue;
				}
				scanned.Add(body);
				if (!body.isKinematic) Integrate(body, own, live, owner, dt, touched, starts);
				// Touches with other bodies and triggers: messages only, no response.
				if (body.detectCollisions) foreach (Collider mine in own) {
					Shape shape = mine.Shape();
					foreach (Collider other in live) {
						if (own.Contains(other)) continue;
						owner.TryGetValue(other, out Rigidbody otherBody);
						if (otherBody != null && !otherBody.detectCollisions) continue;
						bool trigger = mine.isTrigger || other.isTrigger;
						// Solid contacts with static colliders and kinematic bodies were found while moving;
						// two kinematic bodies don't touch.
						if (!trigger && (otherBody == null || otherBody.isKinematic)) continue;
						long key = Key(mine, other);
						if (touched.Contains(key)) continue;
						if (Separation(shape, other.Shape(), out Vector3 n) > (trigger ? 0f : ContactSkin)) continue;
						touched.Add(key);
						if (pairs.ContainsKey(key)) continue;
						starts.Add(new ContactStart { a = mine, b = other, trigger = trigger });
						if (!trigger && otherBody != null && otherBody.sleeping) otherBody.WakeUp();
					}
				}
				UpdateSleep(body, dt);
			}

			// Contacts that were checked this step and not found again have ended; those of sleeping or static
			// objects stay as they were.
			foreach (KeyValuePair<long, ContactPair> p in pairs.ToList()) {
				bool checkedA = owner.TryGetValue(p.Value.a, out Rigidbody ba) && scanned.Contains(ba);
				bool checkedB = owner.TryGetValue(p.Value.b, out Rigidbody bb) && scanned.Contains(bb);
				if ((checkedA || checkedB) && !touched.Contains(p.Key)) pairs.Remove(p.Key);
			}
			foreach (ContactStart s in starts) pairs[Key(s.a, s.b)] = new ContactPair { a = s.a, b = s.b, trigger = s.trigger };

			foreach (ContactStart s in starts) {
				if (s.trigger) {
					Send(s.a, "OnTriggerEnter", s.b);
					Send(s.b, "OnTriggerEnter", s.a);
				} else {
					Send(s.a, "OnCollisionEnter", new Collision(s.b));
					Send(s.b, "OnCollisionEnter", new Collision(s.a));
				}
			}
		}

		/// <summary>Moves a dynamic body by its velocity in sub-steps short enough not to pass through anything, and
		/// pushes it out of static colliders (no Rigidbody, or a kinematic one), removing the velocity into them.</summary>
		static void Integrate(Rigidbody body, List<Collider> own, List<Collider> live, Dictionary<Collider, Rigidbody> owner,
			float dt, HashSet<long> touched, List<ContactStart> starts) {
			Vector3 v = body.velocity + body.pendingVelocityChange + body.pendingAcceleration * dt;
			if (body.useGravity) v += gravity * dt;
			body.pendingVelocityChange = Vector3.zero;
			body.pendingAcceleration = Vector3.zero;

			List<Collider> solid = body.detectCollisions ? own.Where(c => !c.isTrigger).ToList() : new List<Collider>();
			List<Collider> obstacles = new List<Collider>();
			if (solid.Count > 0)
				foreach (Collider c in live) {
					if (c.isTrigger || own.Contains(c)) continue;
					if (owner.TryGetValue(c, out Rigidbody o) && !(o.isKinematic && o.detectCollisions)) continue;
					obstacles.Add(c);
				}

			float size = solid.Count > 0 ? solid.Min(c => c.Shape().Size) : 1f;
			int steps = Mathf.Clamp((int)Math.Ceiling((v * dt).magnitude / (0.5f * size)), 1, 64);
			float sub = dt / steps;
			bool sliding = false;
			Transform t = body.transform;
			for (int k = 0; k < steps; k++) {
				t.position += v * sub;
				foreach (Collider mine in solid) {
					foreach (Collider other in obstacles) {
						float gap = Separation(mine.Shape(), other.Shape(), out Vector3 n);
						if (gap > ContactSkin) continue;
						long key = Key(mine, other);
						if (!touched.Contains(key)) {
							touched.Add(key);
							if (!pairs.ContainsKey(key)) starts.Add(new ContactStart { a = mine, b = other });
						}
						if (gap < 0f) t.position += n * -gap;
						float vn = Vector3.Dot(v, n);
						if (vn < 0f) {
							v -= n * vn;
							Vector3 tangent = v - n * Vector3.Dot(v, n);
							float speed = tangent.magnitude;
							if (speed > 0f) v -= tangent * (Mathf.Min(speed, Friction * -vn) / speed);
						}
						if (n.y > 0.5f) sliding = true;
					}
				}
			}
			if (sliding) {
				Vector3 flat = new Vector3(v.x, 0f, v.z);
				float keep = Mathf.Max(0f, 1f - ContactDamping * dt);
				v = new Vector3(v.x * keep, v.y, v.z * keep);
				if (flat.magnitude * keep < 0.05f) v = new Vector3(0f, v.y, 0f);
			}
			body.velocity = v;
		}

		static void UpdateSleep(Rigidbody body, float dt) {
			if (0.5f * body.velocity.sqrMagnitude < SleepEnergy && body.pendingVelocityChange == Vector3.zero && body.pendingAcceleration == Vector3.zero) {
				body.stillTime += dt;
				if (body.stillTime >= SleepDelay) body.Sleep();
			} else {
				body.stillTime = 0f;
			}
		}

		/// <summary>Sends a collision message to every component of the collider's object (and of its body's object),
		/// disabled ones included, as Unity does.</summary>
		static void Send(Collider to, string message, object arg) {
			if (to.destroyed || to.gameObject == null || !to.gameObject.activeInHierarchy) return;
			List<GameObject> targets = new List<GameObject> { to.gameObject };
			Rigidbody body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject) targets.Add(body.gameObject);
			foreach (GameObject g in targets)
				foreach (Component c in g.GetComponents<Component>())
					if (!c.destroyed && !(c is Transform)) Engine.CallMessage(c, message, arg);
		}
	}
}
