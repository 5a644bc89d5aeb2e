// Stand-in for Unity's UnityEngine.Physics2D: plain tests against collider bounds (an edge by its
// segments), and a fixed step that pulls bodies by their springs, moves them, holds them to their
// slider, distance and hinge joints, keeps them out of solid ground (and kinematic bodies) with
// friction and sends the trigger and collision messages, as far as the layer collision matrix lets
// them meet; no solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		// Everything but the Ignore Raycast layer.
		const int DefaultRaycastLayers = ~(1 << 2);

		public static Vector2 gravity = new Vector2(0f, -9.81f);

		class Contact
		{
			public Collider2D a;
			public Collider2D b;
			public Rigidbody2D bodyA;
			public Rigidbody2D bodyB;
			public bool trigger;
		}

		static HashSet<long> ignored = new HashSet<long>();
		// The layer collision matrix of the project's settings: bit b of ignoredLayers[a] keeps
		// layers a and b apart.
		static int[] ignoredLayers = new int[32];
		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

		static long Key(Collider2D a, Collider2D b)
		{
			long x = a.GetInstanceID();
			long y = b.GetInstanceID();
			return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
		{
			IgnoreCollision(collider1, collider2, true);
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
		{
			if (collider1 == null || collider2 == null) {
				return;
			}
			if (ignore) {
				ignored.Add(Key(collider1, collider2));
			} else {
				ignored.Remove(Key(collider1, collider2));
			}
		}

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignoredLayers[layer1] |= 1 << layer2;
			ignoredLayers[layer2] |= 1 << layer1;
		}

		static bool Ignored(Collider2D a, Collider2D b)
		{
			return ignored.Contains(Key(a, b)) || (ignoredLayers[a.gameObject.layer] & (1 << b.gameObject.layer)) != 0;
		}

		// Enabled colliders of active objects in the scene, in hierarchy order.
		static List<Collider2D> Colliders(List<GameObject> objects)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) {
					Collider2D collider = c as Collider2D;
					if (collider != null && !collider.destroyed && collider.enabled) {
						found.Add(collider);
					}
				}
			}
			return found;
		}

		static bool Passes(Collider2D c, int layerMask, float minDepth, float maxDepth)
		{
			float z = c.transform.position.z;
			return (layerMask & (1 << c.gameObject.layer)) != 0 && z >= minDepth && z <= maxDepth;
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
		{
			foreach (Collider2D c in Colliders(Scene.AllGameObjects(false))) {
				if (!Passes(c, layerMask, minDepth, maxDepth)) {
					continue;
				}
				if ((point - Nearest(c, point)).sqrMagnitude <= radius * radius) {
					return c;
				}
			}
			return null;
		}

		// The point of the shape nearest to a point: on an edge's segments, else in its bounds.
		static Vector2 Nearest(Collider2D c, Vector2 point)
		{
			Vector2[] edge = c.WorldPoints();
			if (edge == null) {
				Bounds b = c.bounds;
				return new Vector2(Mathf.Clamp(point.x, b.min.x, b.max.x), Mathf.Clamp(point.y, b.min.y, b.max.y));
			}
			Vector2 nearest = edge[0];
			for (int i = 0; i + 1 < edge.Length; i++) {
				Vector2 line = edge[i + 1] - edge[i];
				float t = line.sqrMagnitude > 0f ? Mathf.Clamp01(Dot(point - edge[i], line) / line.sqrMagnitude) : 0f;
				Vector2 on = edge[i] + line * t;
				if ((point - on).sqrMagnitude < (point - nearest).sqrMagnitude) {
					nearest = on;
				}
			}
			return nearest;
		}

		static float Dot(Vector2 a, Vector2 b)
		{
			return a.x * b.x + a.y * b.y;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
		{
			return Cast(origin, direction.normalized, distance, distance, layerMask, minDepth, maxDepth);
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
		{
			Vector2 line = end - start;
			float length = line.magnitude;
			return Cast(start, length > 0f ? line / length : Vector2.zero, length, length, layerMask, minDepth, maxDepth);
		}

		// The nearest collider whose bounds (or edge) the ray meets within distance; fraction is the
		// part of 'length' travelled. A ray that starts inside a box hits it at once.
		static RaycastHit2D Cast(Vector2 origin, Vector2 direction, float distance, float length, int layerMask, float minDepth, float maxDepth)
		{
			RaycastHit2D best = new RaycastHit2D();
			float nearest = Mathf.Infinity;
			foreach (Collider2D c in Colliders(Scene.AllGameObjects(false))) {
				if (!Passes(c, layerMask, minDepth, maxDepth)) {
					continue;
				}
				Bounds b = c.bounds;
				float enter = 0f;
				float exit = distance;
				Vector2 normal = new Vector2(0f - direction.x, 0f - direction.y);
				Vector2[] edge = c.WorldPoints();
				if (edge != null) {
					enter = Mathf.Infinity;
					for (int i = 0; i + 1 < edge.Length; i++) {
						Cross(origin, direction, edge[i], edge[i + 1], distance, ref enter, ref normal);
					}
					if (enter >= nearest) {
						continue;
					}
				} else if (!Slab(origin.x, direction.x, b.min.x, b.max.x, true, ref enter, ref exit, ref normal)
					|| !Slab(origin.y, direction.y, b.min.y, b.max.y, false, ref enter, ref exit, ref normal)
					|| enter >= nearest) {
					continue;
				}
				nearest = enter;
				best.m_Collider = c;
				best.m_Point = origin + direction * enter;
				best.m_Normal = normal;
				best.m_Distance = enter;
				best.m_Fraction = length > 0f && !float.IsInfinity(length) ? enter / length : 0f;
			}
			return best;
		}

		// Narrows [enter, exit] to where the ray is between min and max on one axis.
		static bool Slab(float origin, float direction, float min, float max, bool x, ref float enter, ref float exit, ref Vector2 normal)
		{
			if (direction == 0f) {
				return origin >= min && origin <= max;
			}
			float near = ((direction > 0f ? min : max) - origin) / direction;
			float far = ((direction > 0f ? max : min) - origin) / direction;
			if (near > enter) {
				enter = near;
				float side = direction > 0f ? -1f : 1f;
				normal = x ? new Vector2(side, 0f) : new Vector2(0f, side);
			}
			exit = Mathf.Min(exit, far);
			return enter <= exit;
		}

		// Where the ray meets the segment s-e before 'enter' and within distance: enter becomes the
		// distance there, normal the segment's side facing the ray.
		static void Cross(Vector2 origin, Vector2 direction, Vector2 s, Vector2 e, float distance, ref float enter, ref Vector2 normal)
		{
			Vector2 line = e - s;
			Vector2 w = s - origin;
			float across = direction.x * line.y - direction.y * line.x;
			if (across == 0f) {
				return;
			}
			float t = (w.x * line.y - w.y * line.x) / across;
			float u = (w.x * direction.y - w.y * direction.x) / across;
			if (t < 0f || t > distance || u < 0f || u > 1f || t >= enter) {
				return;
			}
			enter = t;
			normal = new Vector2(0f - line.y, line.x).normalized;
			if (Dot(normal, direction) > 0f) {
				normal = -normal;
			}
		}

		// Whether shape a touches shape b, and the least push that takes a out of b. Boxes and
		// circles meet by their bounds; an edge meets a shape along each segment, on the two axes
		// and on the segment's normal, across which the shape reaches its own extent.
		static bool Meets(Collider2D a, Bounds p, Collider2D b, Bounds q, out Vector2 push)
		{
			push = Vector2.zero;
			Vector2[] edge = b.WorldPoints();
			if (edge == null && a.WorldPoints() != null) {
				bool met = Meets(b, q, a, p, out push);
				push = -push;
				return met;
			}
			if (edge == null) {
				float depth = Mathf.Infinity;
				return Least(p.min.y, p.max.y, q.min.y, q.max.y, Vector2.up, ref depth, ref push)
					&& Least(p.min.x, p.max.x, q.min.x, q.max.x, Vector2.right, ref depth, ref push);
			}
			bool touches = false;
			for (int i = 0; i + 1 < edge.Length; i++) {
				Vector2 s = edge[i];
				Vector2 e = edge[i + 1];
				Vector2 normal = new Vector2(s.y - e.y, e.x - s.x).normalized;
				float centre = Dot(p.center, normal);
				float reach = a.Extent(normal);
				float depth = Mathf.Infinity;
				Vector2 least = Vector2.zero;
				if (Least(p.min.y, p.max.y, Mathf.Min(s.y, e.y), Mathf.Max(s.y, e.y), Vector2.up, ref depth, ref least)
					&& Least(p.min.x, p.max.x, Mathf.Min(s.x, e.x), Mathf.Max(s.x, e.x), Vector2.right, ref depth, ref least)
					&& Least(centre - reach, centre + reach, Dot(s, normal), Dot(s, normal), normal, ref depth, ref least)) {
					if (!touches || least.sqrMagnitude > push.sqrMagnitude) {
						push = least;
					}
					touches = true;
				}
			}
			return touches;
		}

		// Two spans on an axis: false when they are apart; else keeps the push out of the second
		// span if they overlap less here than on the axes before.
		static bool Least(float minA, float maxA, float minB, float maxB, Vector2 axis, ref float depth, ref Vector2 push)
		{
			float overlap = Mathf.Min(maxA - minB, maxB - minA);
			if (overlap < 0f) {
				return false;
			}
			if (overlap < depth) {
				depth = overlap;
				push = axis * (minA + maxA >= minB + maxB ? overlap : 0f - overlap);
			}
			return true;
		}

		// Pulls the bodies by their springs, moves them and holds them to their slider, distance and
		// hinge joints, then sends Enter/Stay/Exit for pairs of colliders, at least one with a body,
		// whose shapes start, go on or stop touching.
		internal static void Step(float deltaTime)
		{
			List<GameObject> objects = Scene.AllGameObjects(false);
			foreach (GameObject go in objects) {
				foreach (SpringJoint2D spring in go.GetComponents<SpringJoint2D>()) {
					if (spring.enabled) {
						spring.Pull();
					}
				}
			}
			foreach (GameObject go in objects) {
				foreach (Rigidbody2D body in go.GetComponents<Rigidbody2D>()) {
					body.Step(deltaTime);
				}
			}
			foreach (GameObject go in objects) {
				foreach (SliderJoint2D joint in go.GetComponents<SliderJoint2D>()) {
					if (joint.enabled) {
						joint.Hold();
					}
				}
				foreach (DistanceJoint2D joint in go.GetComponents<DistanceJoint2D>()) {
					if (joint.enabled) {
						joint.Hold();
					}
				}
			}
			// A chain of hinges holds only when they are solved together, over and over.
			List<HingeJoint2D> hinges = new List<HingeJoint2D>();
			foreach (GameObject go in objects) {
				hinges.AddRange(go.GetComponents<HingeJoint2D>());
			}
			for (int i = 0; i < 8; i++) {
				foreach (HingeJoint2D joint in hinges) {
					if (joint.enabled) {
						joint.Hold();
					}
				}
			}
			Separate(objects);

			HashSet<GameObject> live = new HashSet<GameObject>(objects, ReferenceEqualityComparer.Instance);
			List<Collider2D> colliders = Colliders(objects);
			Bounds[] bounds = new Bounds[colliders.Count];
			Rigidbody2D[] bodies = new Rigidbody2D[colliders.Count];
			for (int i = 0; i < colliders.Count; i++) {
				bounds[i] = colliders[i].bounds;
				bodies[i] = colliders[i].attachedRigidbody;
			}

			Dictionary<long, Contact> now = new Dictionary<long, Contact>();
			List<Contact> entered = new List<Contact>();
			List<Contact> stayed = new List<Contact>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Vector2 push;
					if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j] || Ignored(colliders[i], colliders[j])
						|| !Meets(colliders[i], bounds[i], colliders[j], bounds[j], out push)) {
						continue;
					}
					long key = Key(colliders[i], colliders[j]);
					Contact contact;
					if (contacts.TryGetValue(key, out contact)) {
						stayed.Add(contact);
					} else {
						contact = new Contact();
						contact.a = colliders[i];
						contact.b = colliders[j];
						contact.bodyA = bodies[i];
						contact.bodyB = bodies[j];
						contact.trigger = colliders[i].isTrigger || colliders[j].isTrigger;
						entered.Add(contact);
					}
					now[key] = contact;
				}
			}
			List<Contact> exited = new List<Contact>();
			foreach (KeyValuePair<long, Contact> pair in contacts) {
				if (!now.ContainsKey(pair.Key)) {
					exited.Add(pair.Value);
				}
			}
			contacts = now;

			foreach (Contact contact in entered) {
				Send(contact, "Enter", live);
			}
			foreach (Contact contact in stayed) {
				Send(contact, "Stay", live);
			}
			foreach (Contact contact in exited) {
				Send(contact, "Exit", live);
			}
		}

		// Solid ground: a moving body's solid colliders are pushed out of the solid colliders that
		// have no body or a kinematic one (but for a body a joint joins it to), along the axis they
		// overlap least on (an edge's normal among them); its speed into them, against theirs, stops,
		// and friction (Unity's default material, 0.4) takes off its speed along them up to 0.4 of
		// the speed stopped.
		static void Separate(List<GameObject> objects)
		{
			List<Collider2D> colliders = Colliders(objects);
			foreach (Collider2D a in colliders) {
				Rigidbody2D body = a.attachedRigidbody;
				if (body == null || body.isKinematic || a.isTrigger) {
					continue;
				}
				foreach (Collider2D b in colliders) {
					Rigidbody2D other = b.attachedRigidbody;
					Vector2 push;
					if (b.isTrigger || (other != null && (other == body || !other.isKinematic)) || Ignored(a, b)
						|| !Meets(a, a.bounds, b, b.bounds, out push) || push.sqrMagnitude == 0f || Joined(body, other)) {
						continue;
					}
					body.transform.position += (Vector3)push;
					Vector2 normal = push.normalized;
					Vector2 relative = body.velocity - (other != null ? other.velocity : Vector2.zero);
					float into = Dot(relative, normal);
					if (into < 0f) {
						Vector2 along = relative - normal * into;
						float slide = along.magnitude;
						body.velocity -= normal * into + (slide > 0f ? along * (Mathf.Min(slide, -0.4f * into) / slide) : Vector2.zero);
					}
				}
			}
		}

		// Whether a joint joins the two bodies: joined bodies do not collide.
		static bool Joined(Rigidbody2D body, Rigidbody2D other)
		{
			if (other == null) {
				return false;
			}
			foreach (Joint2D joint in body.GetComponents<Joint2D>()) {
				if (joint.connectedBody == other) {
					return true;
				}
			}
			foreach (Joint2D joint in other.GetComponents<Joint2D>()) {
				if (joint.connectedBody == body) {
					return true;
				}
			}
			return false;
		}

		static void Send(Contact contact, string phase, HashSet<GameObject> live)
		{
			string name = (contact.trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			object toA = contact.trigger ? (object)contact.b : new Collision2D(contact.b);
			object toB = contact.trigger ? (object)contact.a : new Collision2D(contact.a);
			SendTo(contact.a.gameObject, contact.bodyA, name, toA, live);
			SendTo(contact.b.gameObject, contact.bodyB, name, toB, live);
		}

		static void SendTo(GameObject go, Rigidbody2D body, string name, object arg, HashSet<GameObject> live)
		{
			if (live.Contains(go) && go.activeInHierarchy) {
				Messages.Send(go, name, arg, true, SendMessageOptions.DontRequireReceiver);
			}
			if ((object)body != null && body.gameObject != go && live.Contains(body.gameObject) && body.gameObject.activeInHierarchy) {
				Messages.Send(body.gameObject, name, arg, true, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public struct RaycastHit2D
	{
		internal Collider2D m_Collider;
		internal Vector2 m_Point;
		internal Vector2 m_Normal;
		internal float m_Distance;
		internal float m_Fraction;

		public Collider2D collider {
			get { return m_Collider; }
		}

		public Transform transform {
			get { return m_Collider != null ? m_Collider.transform : null; }
		}

		public Vector2 point {
			get { return m_Point; }
		}

		public Vector2 normal {
			get { return m_Normal; }
		}

		public float distance {
			get { return m_Distance; }
		}

		public float fraction {
			get { return m_Fraction; }
		}
	}

	// What a script's OnCollision*2D is told about the other collider.
	public class Collision2D
	{
		internal Collider2D m_Collider;

		internal Collision2D(Collider2D other)
		{
			m_Collider = other;
		}

		public GameObject gameObject {
			get { return m_Collider.gameObject; }
		}
	}
}
