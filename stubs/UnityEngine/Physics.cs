// Stand-in for the Unity engine's physics, plain: gravity, axis-aligned boxes stopped by static boxes,
// collision and trigger messages, and raycasts against boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
	}

	public class PhysicMaterial : Object
	{
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		/// <summary>
		/// Nothing here reads the material; in Unity it sets friction and bounce.
		/// </summary>
		public PhysicMaterial material;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box ignores rotation and stays axis-aligned; Unity's box turns with its transform.
		/// </summary>
		internal Bounds World()
		{
			Vector3 s = transform.lossyScale;
			Vector3 w = Vector3.Scale(size, s);
			return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(Math.Abs(w.x), Math.Abs(w.y), Math.Abs(w.z)));
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 impactForceSum;
	}

	public struct Ray
	{
		private Vector3 mOrigin, mDirection;
		public Ray(Vector3 origin, Vector3 direction) { mOrigin = origin; mDirection = direction.normalized; }
		public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
		public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public static class Physics
	{
		const float EPS = 1e-4f;
		/// <summary>
		/// A fixed float on y here; Unity's Physics.gravity is a settable Vector3.
		/// </summary>
		public const float gravity = -9.81f;
		static Dictionary<(Component, Component), Collision> lastContacts = new Dictionary<(Component, Component), Collision>();
		static HashSet<(Component, Component)> lastTriggers = new HashSet<(Component, Component)>();

		internal static void Reset() { lastContacts.Clear(); lastTriggers.Clear(); }

		static List<BoxCollider> Boxes()
		{
			List<BoxCollider> l = new List<BoxCollider>();
			foreach (GameObject go in Engine.objects)
				foreach (Component c in go.components)
					if (c is BoxCollider && !c.destroyed && ((BoxCollider)c).enabled && go.activeInHierarchy) l.Add((BoxCollider)c);
			return l;
		}

		static bool HasBody(Transform t)
		{
			for (; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return true;
			return false;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x < bmax.x - EPS && amax.x > bmin.x + EPS && amin.y < bmax.y - EPS && amax.y > bmin.y + EPS
				&& amin.z < bmax.z - EPS && amax.z > bmin.z + EPS;
		}

		/// <summary>Moves each body on x, then on y, stopping it against static boxes, then sends the
		/// collision and trigger messages.</summary>
		internal static void Step(float dt)
		{
			List<BoxCollider> boxes = Boxes();
			List<BoxCollider> statics = boxes.FindAll(b => !b.isTrigger && !HasBody(b.transform));
			Dictionary<(Component, Component), Collision> contacts = new Dictionary<(Component, Component), Collision>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || !go.activeInHierarchy) continue;
				if (rb.useGravity) rb.velocity.y += gravity * dt;
				BoxCollider box = null;
				// Only the last enabled solid box on the body's own object is used; Unity also
				// counts colliders on child objects.
				foreach (Component c in go.components)
					if (c is BoxCollider && !((BoxCollider)c).isTrigger && ((BoxCollider)c).enabled) box = (BoxCollider)c;
				if (box == null) continue;
				// Only x and y move: velocity.z is never applied, and a blocked axis just loses
				// its velocity, where Unity moves in three dimensions and can bounce or slide.
				for (int axis = 0; axis < 2; axis++)
				{
					float v = axis == 0 ? rb.velocity.x : rb.velocity.y;
					if (v == 0f) continue;
					Vector3 p = go.transform.position;
					if (axis == 0) p.x += v * dt; else p.y += v * dt;
					go.transform.position = p;
					bool blocked = false;
					foreach (BoxCollider s in statics)
					{
						Bounds a = box.World(), b = s.World();
						if (!Overlap(a, b)) continue;
						blocked = true;
						float shift = axis == 0 ? (v > 0 ? b.min.x - a.max.x : b.max.x - a.min.x) : (v > 0 ? b.min.y - a.max.y : b.max.y - a.min.y);
						p = go.transform.position;
						if (axis == 0) p.x += shift; else p.y += shift;
						go.transform.position = p;
						a = box.World();
						Vector3 n = axis == 0 ? new Vector3(v > 0 ? -1 : 1, 0, 0) : new Vector3(0, v > 0 ? -1 : 1, 0);
						Vector3 point = axis == 0
							? new Vector3(v > 0 ? a.max.x : a.min.x, (Math.Max(a.min.y, b.min.y) + Math.Min(a.max.y, b.max.y)) / 2, a.center.z)
							: new Vector3((Math.Max(a.min.x, b.min.x) + Math.Min(a.max.x, b.max.x)) / 2, v > 0 ? a.max.y : a.min.y, a.center.z);
						Add(contacts, rb, s, point, n, Math.Abs(v));
						Add(contacts, s, rb, point, n * -1, Math.Abs(v));
					}
					if (blocked) { if (axis == 0) rb.velocity.x = 0; else rb.velocity.y = 0; }
				}
			}
			foreach (KeyValuePair<(Component, Component), Collision> kv in contacts)
				kv.Key.Item1.gameObject.SendMessage(lastContacts.ContainsKey(kv.Key) ? "OnCollisionStay" : "OnCollisionEnter", kv.Value);
			foreach (KeyValuePair<(Component, Component), Collision> kv in lastContacts)
			{
				if (contacts.ContainsKey(kv.Key) || kv.Key.Item1 == null) continue;
				Collision c = new Collision();
				c.gameObject = kv.Value.gameObject;
				kv.Key.Item1.gameObject.SendMessage("OnCollisionExit", c);
			}
			lastContacts = contacts;

			HashSet<(Component, Component)> triggers = new HashSet<(Component, Component)>();
			foreach (BoxCollider t in boxes)
			{
				if (!t.isTrigger) continue;
				Bounds a = t.World();
				foreach (BoxCollider s in statics)
				{
					if (s.gameObject == t.gameObject || !Overlap(a, s.World())) continue;
					triggers.Add((t, s));
					// Only the trigger's object is told, and only of static boxes; Unity also
					// tells the other object and reports moving bodies that enter a trigger.
					t.gameObject.SendMessage(lastTriggers.Contains((t, s)) ? "OnTriggerStay" : "OnTriggerEnter", s);
				}
			}
			foreach ((Component, Component) k in lastTriggers)
				if (!triggers.Contains(k) && k.Item1 != null) k.Item1.gameObject.SendMessage("OnTriggerExit", k.Item2);
			lastTriggers = triggers;
		}

		/// <summary>The receiver's side of a contact: the normal points toward it.</summary>
		static void Add(Dictionary<(Component, Component), Collision> d, Component receiver, Component other, Vector3 point, Vector3 normal, float speed)
		{
			Collision c;
			if (!d.TryGetValue((receiver, other), out c))
			{
				c = new Collision();
				c.gameObject = other.gameObject;
				d[(receiver, other)] = c;
			}
			ContactPoint cp = new ContactPoint();
			cp.point = point;
			cp.normal = normal;
			ContactPoint[] l = new ContactPoint[c.contacts.Length + 1];
			c.contacts.CopyTo(l, 0);
			l[c.contacts.Length] = cp;
			c.contacts = l;
			c.impactForceSum = c.impactForceSum + normal * speed;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			return Raycast(ray, out hit, Mathf.Infinity, ~(1 << 2));
		}

		/// <summary>The nearest box on a layer of the mask; a box that holds the ray's origin is not hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (BoxCollider c in Boxes())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.World();
				Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
				if (o.x > lo.x && o.x < hi.x && o.y > lo.y && o.y < hi.y && o.z > lo.z && o.z < hi.z) continue;
				float tmin = 0, tmax = float.PositiveInfinity;
				float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, los = { lo.x, lo.y, lo.z }, his = { hi.x, hi.y, hi.z };
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(ds[i]) < 1e-9f) { miss = os[i] < los[i] || os[i] > his[i]; continue; }
					float t1 = (los[i] - os[i]) / ds[i], t2 = (his[i] - os[i]) / ds[i];
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
					miss = tmin > tmax;
				}
				if (miss || tmin > best) continue;
				best = tmin;
				found = true;
				hit.transform = c.transform;
				hit.collider = c;
				hit.distance = tmin;
				hit.point = o + d * tmin;
			}
			return found;
		}
	}
}
