// Stand-in for Unity's engine: plain physics. Colliders are spheres and boxes around their transform;
// ray, sphere and overlap queries work by geometry and layer mask; rigidbodies are integrated each fixed
// step (forces, drag, constraints); joints hold a body to another; touching colliders send
// OnCollisionEnter and are pushed apart. There is no gravity (the battle field is a plane in space).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionX = 2, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotation = 112
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Rigidbody rigidbody;
		public Collider collider;
		public ContactPoint[] contacts;
		public Transform transform { get { return rigidbody ? rigidbody.transform : collider.transform; } }
		public GameObject gameObject { get { return transform.gameObject; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody aBody = t.GetComponent<Rigidbody>();
					if (aBody) return aBody;
				}
				return null;
			}
		}

		/// <summary>
		/// Any Collider that is not a SphereCollider or BoxCollider is a point at its transform in
		/// this stub: its bounds have zero size, ClosestPoint returns that point and Intersect
		/// never hits, so rays and sphere casts never report it, while Unity would use the
		/// collider's real shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Vector3 ClosestPointOnBounds(Vector3 thePosition)
		{
			Bounds aBounds = bounds;
			Vector3 aMin = aBounds.min, aMax = aBounds.max;
			return new Vector3(Mathf.Clamp(thePosition.x, aMin.x, aMax.x), Mathf.Clamp(thePosition.y, aMin.y, aMax.y), Mathf.Clamp(thePosition.z, aMin.z, aMax.z));
		}

		/// <summary>The nearest point of this shape, grown by the margin, to the given point.</summary>
		internal virtual Vector3 ClosestPoint(Vector3 thePoint, float theMargin) { return transform.position; }

		/// <summary>Where a ray first enters this shape grown by the margin; false when it misses or starts inside.</summary>
		internal virtual bool Intersect(Vector3 theOrigin, Vector3 theDirection, float theMargin, out float theDistance, out Vector3 theNormal)
		{
			theDistance = 0;
			theNormal = Vector3.zero;
			return false;
		}

		/// <summary>True when the point lies within the margin of this shape.</summary>
		internal bool Contains(Vector3 thePoint, float theMargin) { return (ClosestPoint(thePoint, 0) - thePoint).magnitude <= theMargin + 1e-5f; }
	}

	public sealed class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal float WorldRadius {
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
		}

		public override Bounds bounds { get { float r = WorldRadius; return new Bounds(WorldCenter, new Vector3(r, r, r) * 2); } }

		internal override Vector3 ClosestPoint(Vector3 thePoint, float theMargin)
		{
			Vector3 anOffset = thePoint - WorldCenter;
			float aRadius = WorldRadius + theMargin;
			return anOffset.magnitude <= aRadius ? thePoint : WorldCenter + anOffset.normalized * aRadius;
		}

		internal override bool Intersect(Vector3 theOrigin, Vector3 theDirection, float theMargin, out float theDistance, out Vector3 theNormal)
		{
			theDistance = 0;
			theNormal = Vector3.zero;
			Vector3 anOffset = theOrigin - WorldCenter;
			float aRadius = WorldRadius + theMargin;
			float b = Vector3.Dot(anOffset, theDirection);
			float c = Vector3.Dot(anOffset, anOffset) - aRadius * aRadius;
			if (c <= 0) return false;
			float aDiscriminant = b * b - c;
			if (b > 0 || aDiscriminant < 0) return false;
			theDistance = -b - Mathf.Sqrt(aDiscriminant);
			theNormal = (theOrigin + theDirection * theDistance - WorldCenter).normalized;
			return true;
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// Growing each half-size by the margin makes a sphere cast against a box sweep a larger
		/// square-cornered box, so it can report hits near edges and corners that Unity's rounded
		/// sweep would miss.
		/// </summary>
		Vector3 HalfSize(float theMargin)
		{
			Vector3 s = transform.lossyScale;
			return new Vector3(Mathf.Abs(s.x * size.x) / 2 + theMargin, Mathf.Abs(s.y * size.y) / 2 + theMargin, Mathf.Abs(s.z * size.z) / 2 + theMargin);
		}

		public override Bounds bounds {
			get {
				Vector3 h = HalfSize(0);
				Quaternion q = transform.rotation;
				Vector3 ax = q * Vector3.right * h.x, ay = q * Vector3.up * h.y, az = q * Vector3.forward * h.z;
				var anExtent = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
				return new Bounds(transform.TransformPoint(center), anExtent * 2);
			}
		}

		Vector3 ToLocal(Vector3 thePoint) { return Quaternion.Inverse(transform.rotation) * (thePoint - transform.TransformPoint(center)); }

		internal override Vector3 ClosestPoint(Vector3 thePoint, float theMargin)
		{
			Vector3 h = HalfSize(theMargin), p = ToLocal(thePoint);
			var aClamped = new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
			return transform.TransformPoint(center) + transform.rotation * aClamped;
		}

		internal override bool Intersect(Vector3 theOrigin, Vector3 theDirection, float theMargin, out float theDistance, out Vector3 theNormal)
		{
			theDistance = 0;
			theNormal = Vector3.zero;
			Vector3 h = HalfSize(theMargin), o = ToLocal(theOrigin), d = Quaternion.Inverse(transform.rotation) * theDirection;
			float[] anO = { o.x, o.y, o.z }, aD = { d.x, d.y, d.z }, aH = { h.x, h.y, h.z };
			float aNear = float.NegativeInfinity, aFar = float.PositiveInfinity;
			int anAxis = -1;
			bool isInside = true;
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(anO[i]) > aH[i]) isInside = false;
				if (Mathf.Abs(aD[i]) < 1e-8f) {
					if (Mathf.Abs(anO[i]) > aH[i]) return false;
					continue;
				}
				float t1 = (-aH[i] - anO[i]) / aD[i], t2 = (aH[i] - anO[i]) / aD[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > aNear) { aNear = t1; anAxis = i; }
				aFar = Mathf.Min(aFar, t2);
				if (aNear > aFar) return false;
			}
			if (isInside || aNear < 0 || anAxis < 0) return false;
			theDistance = aNear;
			var aLocalNormal = new Vector3(anAxis == 0 ? -Mathf.Sign(aD[0]) : 0, anAxis == 1 ? -Mathf.Sign(aD[1]) : 0, anAxis == 2 ? -Mathf.Sign(aD[2]) : 0);
			theNormal = transform.rotation * aLocalNormal;
			return true;
		}
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		[NonSerialized] internal Vector3 itsForce;
		[NonSerialized] internal Vector3 itsTorque;

		public void AddForce(Vector3 theForce, ForceMode theMode)
		{
			switch (theMode) {
			case ForceMode.Force: itsForce += theForce / mass; break;
			case ForceMode.Acceleration: itsForce += theForce; break;
			case ForceMode.Impulse: velocity += theForce / mass; break;
			case ForceMode.VelocityChange: velocity += theForce; break;
			}
		}

		public void AddTorque(Vector3 theTorque, ForceMode theMode)
		{
			switch (theMode) {
			// Torque is scaled by mass alone in this stub; Unity divides by the body's inertia
			// tensor, so angular response here does not depend on the shape or size of the
			// colliders.
			case ForceMode.Force: itsTorque += theTorque / mass; break;
			case ForceMode.Acceleration: itsTorque += theTorque; break;
			case ForceMode.Impulse: angularVelocity += theTorque / mass; break;
			case ForceMode.VelocityChange: angularVelocity += theTorque; break;
			}
		}

		internal void Integrate(float theStep)
		{
			velocity += itsForce * theStep;
			angularVelocity += itsTorque * theStep;
			itsForce = Vector3.zero;
			itsTorque = Vector3.zero;
			velocity *= Mathf.Clamp01(1 - drag * theStep);
			angularVelocity *= Mathf.Clamp01(1 - angularDrag * theStep);
			velocity = Freeze(velocity, RigidbodyConstraints.FreezePositionX);
			angularVelocity = Freeze(angularVelocity, RigidbodyConstraints.FreezeRotationX);
			transform.position += velocity * theStep;
			float anAngle = angularVelocity.magnitude * theStep * Mathf.Rad2Deg;
			if (anAngle > 1e-6f) transform.rotation = Quaternion.AngleAxis(anAngle, angularVelocity.normalized) * transform.rotation;
		}

		Vector3 Freeze(Vector3 theVector, RigidbodyConstraints theFirst)
		{
			int aFirst = (int)theFirst;
			if (((int)constraints & aFirst) != 0) theVector.x = 0;
			if (((int)constraints & (aFirst * 2)) != 0) theVector.y = 0;
			if (((int)constraints & (aFirst * 4)) != 0) theVector.z = 0;
			return theVector;
		}
	}

	public struct JointSpring
	{
		public float spring;
		public float damper;
		public float targetPosition;
	}

	public struct JointLimits
	{
		public float min;
		public float max;
	}

	/// <summary>Holds this object's body at its place relative to the connected body (or to the world).</summary>
	public class Joint : Component
	{
		[SerializeField] Rigidbody itsConnectedBody;
		public Vector3 axis = new Vector3(1, 0, 0);
		/// <summary>
		/// breakForce and breakTorque are never read in this stub, so joints never break and no
		/// OnJointBreak is sent, unlike Unity.
		/// </summary>
		public float breakForce = Mathf.Infinity;
		public float breakTorque = Mathf.Infinity;
		[NonSerialized] internal bool isBound;
		[NonSerialized] internal Vector3 itsLocalAnchor;
		[NonSerialized] internal Quaternion itsLocalRotation;

		public Rigidbody connectedBody {
			get { return itsConnectedBody; }
			set { itsConnectedBody = value; isBound = false; }
		}

		internal void Bind()
		{
			if (itsConnectedBody) {
				itsLocalAnchor = itsConnectedBody.transform.InverseTransformPoint(transform.position);
				itsLocalRotation = Quaternion.Inverse(itsConnectedBody.transform.rotation) * transform.rotation;
			} else {
				itsLocalAnchor = transform.position;
				itsLocalRotation = transform.rotation;
			}
			isBound = true;
		}

		internal virtual void Hold(float theStep)
		{
			if (!isBound) Bind();
			Transform aBase = itsConnectedBody ? itsConnectedBody.transform : null;
			transform.position = aBase ? aBase.TransformPoint(itsLocalAnchor) : itsLocalAnchor;
			Rigidbody aBody = GetComponent<Rigidbody>();
			if (aBody && itsConnectedBody) aBody.velocity = itsConnectedBody.velocity;
			else if (aBody) aBody.velocity = Vector3.zero;
		}

		internal Quaternion BaseRotation { get { return itsConnectedBody ? itsConnectedBody.transform.rotation * itsLocalRotation : itsLocalRotation; } }
	}

	public sealed class FixedJoint : Joint
	{
		internal override void Hold(float theStep)
		{
			base.Hold(theStep);
			transform.rotation = BaseRotation;
			Rigidbody aBody = GetComponent<Rigidbody>();
			if (aBody) aBody.angularVelocity = connectedBody ? connectedBody.angularVelocity : Vector3.zero;
		}
	}

	/// <summary>Turns only about its axis, pulled toward the spring's target and kept in its limits.</summary>
	public sealed class HingeJoint : Joint
	{
		public JointSpring spring;
		public bool useSpring;
		public JointLimits limits;
		public bool useLimits;
		[NonSerialized] float itsAngle;

		internal override void Hold(float theStep)
		{
			bool isNew = !isBound;
			base.Hold(theStep);
			if (isNew) itsAngle = 0;
			Rigidbody aBody = GetComponent<Rigidbody>();
			Vector3 aWorldAxis = (BaseRotation * axis).normalized;
			float aSpeed = aBody ? Vector3.Dot(aBody.angularVelocity - (connectedBody ? connectedBody.angularVelocity : Vector3.zero), aWorldAxis) : 0;
			if (useSpring) aSpeed += (spring.spring * (spring.targetPosition - itsAngle) * Mathf.Deg2Rad - spring.damper * aSpeed) * theStep;
			itsAngle += aSpeed * theStep * Mathf.Rad2Deg;
			if (useLimits && (itsAngle < limits.min || itsAngle > limits.max)) {
				itsAngle = Mathf.Clamp(itsAngle, limits.min, limits.max);
				aSpeed = 0;
			}
			transform.rotation = Quaternion.AngleAxis(itsAngle, aWorldAxis) * BaseRotation;
			if (aBody) aBody.angularVelocity = (connectedBody ? connectedBody.angularVelocity : Vector3.zero) + aWorldAxis * aSpeed;
		}
	}

	public sealed class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		static readonly HashSet<long> itsIgnored = new HashSet<long>();
		static readonly int[] itsLayerMatrix = new int[32];

		/// <summary>The project's layer collision matrix: layers that never collide, nor do their particles.</summary>
		public static void IgnoreLayerCollision(int theLayer1, int theLayer2) { IgnoreLayerCollision(theLayer1, theLayer2, true); }
		public static void IgnoreLayerCollision(int theLayer1, int theLayer2, bool isIgnored)
		{
			if (isIgnored) { itsLayerMatrix[theLayer1] |= 1 << theLayer2; itsLayerMatrix[theLayer2] |= 1 << theLayer1; }
			else { itsLayerMatrix[theLayer1] &= ~(1 << theLayer2); itsLayerMatrix[theLayer2] &= ~(1 << theLayer1); }
		}
		public static bool GetIgnoreLayerCollision(int theLayer1, int theLayer2) { return (itsLayerMatrix[theLayer1] & (1 << theLayer2)) != 0; }
		static HashSet<long> itsTouching = new HashSet<long>();

		static long PairKey(Collider a, Collider b)
		{
			int i = a.GetInstanceID(), j = b.GetInstanceID();
			return i < j ? ((long)i << 32) | (uint)j : ((long)j << 32) | (uint)i;
		}

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool isIgnored)
		{
			if (!a || !b) return;
			if (isIgnored) itsIgnored.Add(PairKey(a, b)); else itsIgnored.Remove(PairKey(a, b));
		}

		/// <summary>Every enabled collider of an active object in the scene whose layer is in the mask.</summary>
		internal static List<Collider> Colliders(int theLayerMask)
		{
			if (itsCacheVersion != Engine.Version) {
				itsColliders = new List<Collider>();
				foreach (GameObject anObject in Engine.SceneObjects())
					foreach (Component aComponent in anObject.Components)
						if (aComponent is Collider) itsColliders.Add((Collider)aComponent);
				itsCacheVersion = Engine.Version;
			}
			return itsColliders.FindAll(c => c.enabled && !c.isDestroyed && ((1 << c.gameObject.layer) & theLayerMask) != 0 && c.gameObject.activeInHierarchy);
		}

		static List<Collider> itsColliders;
		static int itsCacheVersion = -1;

		static List<RaycastHit> Cast(Vector3 theOrigin, float theRadius, Vector3 theDirection, float theDistance, int theLayerMask)
		{
			var aHits = new List<RaycastHit>();
			Vector3 aDirection = theDirection.normalized;
			if (aDirection == Vector3.zero) return aHits;
			foreach (Collider aCollider in Colliders(theLayerMask)) {
				if (aCollider.Intersect(theOrigin, aDirection, theRadius, out float aDistance, out Vector3 aNormal) && aDistance <= theDistance)
					aHits.Add(new RaycastHit { point = theOrigin + aDirection * aDistance - aNormal * theRadius, normal = aNormal, distance = aDistance, collider = aCollider });
			}
			// Hits come sorted nearest first, and SphereCast and Raycast rely on that by taking
			// the first; Unity promises no order for RaycastAll and SphereCastAll.
			aHits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return aHits;
		}

		public static bool Raycast(Vector3 theOrigin, Vector3 theDirection, float theDistance) { return Raycast(theOrigin, theDirection, out RaycastHit aHit, theDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 theOrigin, Vector3 theDirection, out RaycastHit theHit, float theDistance) { return Raycast(theOrigin, theDirection, out theHit, theDistance, DefaultRaycastLayers); }

		public static bool Raycast(Vector3 theOrigin, Vector3 theDirection, out RaycastHit theHit, float theDistance, int theLayerMask)
		{
			return SphereCast(theOrigin, 0, theDirection, out theHit, theDistance, theLayerMask);
		}

		public static RaycastHit[] RaycastAll(Vector3 theOrigin, Vector3 theDirection, float theDistance) { return RaycastAll(theOrigin, theDirection, theDistance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Vector3 theOrigin, Vector3 theDirection, float theDistance, int theLayerMask) { return Cast(theOrigin, 0, theDirection, theDistance, theLayerMask).ToArray(); }

		public static bool SphereCast(Vector3 theOrigin, float theRadius, Vector3 theDirection, out RaycastHit theHit, float theDistance, int theLayerMask)
		{
			List<RaycastHit> aHits = Cast(theOrigin, theRadius, theDirection, theDistance, theLayerMask);
			theHit = aHits.Count > 0 ? aHits[0] : default(RaycastHit);
			return aHits.Count > 0;
		}

		public static RaycastHit[] SphereCastAll(Vector3 theOrigin, float theRadius, Vector3 theDirection, float theDistance, int theLayerMask)
		{
			return Cast(theOrigin, theRadius, theDirection, theDistance, theLayerMask).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 thePosition, float theRadius) { return OverlapSphere(thePosition, theRadius, DefaultRaycastLayers); }

		public static Collider[] OverlapSphere(Vector3 thePosition, float theRadius, int theLayerMask)
		{
			return Colliders(theLayerMask).FindAll(c => c.Contains(thePosition, theRadius)).ToArray();
		}

		/// <summary>One fixed step: bodies move, joints hold, touching colliders report and part, particles fly.</summary>
		internal static void Simulate(float theStep)
		{
			var aBodies = new List<Rigidbody>();
			var aJoints = new List<Joint>();
			foreach (GameObject anObject in Engine.SceneObjects()) {
				if (!anObject.activeInHierarchy) continue;
				foreach (Component aComponent in anObject.Components) {
					if (aComponent is Rigidbody && !((Rigidbody)aComponent).isKinematic) aBodies.Add((Rigidbody)aComponent);
					if (aComponent is Joint) aJoints.Add((Joint)aComponent);
				}
			}
			foreach (Rigidbody aBody in aBodies) aBody.Integrate(theStep);
			foreach (Joint aJoint in aJoints) if (!aJoint.isDestroyed) aJoint.Hold(theStep);
			Collide();
			ParticleEmitter.SimulateAll(theStep);
		}

		static void Collide()
		{
			// Triggers are left out of contact tests, and this step sends no OnTriggerEnter,
			// OnTriggerStay or OnTriggerExit, which Unity would send for them.
			List<Collider> aColliders = Colliders(-1).FindAll(c => !c.isTrigger);
			var aTouching = new HashSet<long>();
			for (int i = 0; i < aColliders.Count; i++) {
				for (int j = i + 1; j < aColliders.Count; j++) {
					Collider a = aColliders[i], b = aColliders[j];
					Rigidbody aBodyA = a.attachedRigidbody, aBodyB = b.attachedRigidbody;
					bool isMovingA = aBodyA && !aBodyA.isKinematic, isMovingB = aBodyB && !aBodyB.isKinematic;
					if (!isMovingA && !isMovingB) continue;
					if (aBodyA == aBodyB || a.isDestroyed || b.isDestroyed) continue;
					long aKey = PairKey(a, b);
					if (itsIgnored.Contains(aKey) || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
					Vector3 aPointOnB = b.ClosestPoint(a.transform.position, 0);
					if (!a.Contains(aPointOnB, 1e-3f)) continue;
					aTouching.Add(aKey);
					// The contact normal here runs between the two transform positions, not from
					// the touching surfaces as in Unity; when the positions coincide it falls back
					// to up.
					Vector3 aNormal = (a.transform.position - b.transform.position).normalized;
					if (aNormal == Vector3.zero) aNormal = Vector3.up;
					// Only OnCollisionEnter is sent, on the first step a pair touches; this stub
					// never sends Unity's OnCollisionStay or OnCollisionExit.
					if (!itsTouching.Contains(aKey)) Report(a, b, aBodyA, aBodyB, aPointOnB, aNormal);
					Part(Held(aBodyA), Held(aBodyB), isMovingA, isMovingB, aNormal);
				}
			}
			itsTouching = aTouching;
		}

		static void Report(Collider a, Collider b, Rigidbody aBodyA, Rigidbody aBodyB, Vector3 thePoint, Vector3 theNormal)
		{
			Vector3 aVelocityA = aBodyA ? aBodyA.velocity : Vector3.zero, aVelocityB = aBodyB ? aBodyB.velocity : Vector3.zero;
			var aToA = new Collision { relativeVelocity = aVelocityB - aVelocityA, rigidbody = aBodyB, collider = b, contacts = new[] { new ContactPoint { point = thePoint, normal = theNormal } } };
			var aToB = new Collision { relativeVelocity = aVelocityA - aVelocityB, rigidbody = aBodyA, collider = a, contacts = new[] { new ContactPoint { point = thePoint, normal = -theNormal } } };
			Send(a, aBodyA, aToA);
			Send(b, aBodyB, aToB);
		}

		static void Send(Collider theCollider, Rigidbody theBody, Collision theCollision)
		{
			Engine.Deliver(theCollider.gameObject, "OnCollisionEnter", theCollision);
			if (theBody && theBody.gameObject != theCollider.gameObject) Engine.Deliver(theBody.gameObject, "OnCollisionEnter", theCollision);
		}

		/// <summary>The body a push on theBody moves: the one a joint holds it to, else itself.</summary>
		static Rigidbody Held(Rigidbody theBody)
		{
			Joint aJoint = theBody ? theBody.GetComponent<Joint>() : null;
			return aJoint && aJoint.connectedBody ? aJoint.connectedBody : theBody;
		}

		/// <summary>Stops the bodies closing in on each other along the contact normal.</summary>
		static void Part(Rigidbody a, Rigidbody b, bool isMovingA, bool isMovingB, Vector3 theNormal)
		{
			Vector3 aVelocityA = a ? a.velocity : Vector3.zero, aVelocityB = b ? b.velocity : Vector3.zero;
			float aClosing = Vector3.Dot(aVelocityA - aVelocityB, theNormal);
			// Contact only cancels the closing speed along the normal, with none of the bounce,
			// friction or push out of overlap that Unity's solver gives. Example: masses 1 and 3,
			// A at -2 along the normal and B at rest: A gains 2·3/4 = 1.5 and B loses 2·1/4 = 0.5,
			// so both end at -0.5 and momentum stays -2.
			if (aClosing >= 0) return;
			float aMassA = isMovingA ? a.mass : 0, aMassB = isMovingB ? b.mass : 0;
			float aTotal = aMassA + aMassB;
			if (aTotal <= 0) return;
			if (isMovingA) a.velocity -= theNormal * aClosing * (isMovingB ? aMassB / aTotal : 1);
			if (isMovingB) b.velocity += theNormal * aClosing * (isMovingA ? aMassA / aTotal : 1);
		}
	}
}
