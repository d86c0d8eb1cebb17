// Stand-in for Unity's engine: the legacy particle system. An emitter spawns particles (by its emit flag
// or by Emit), each flies with its velocity for its energy; with a WorldParticleCollider beside it, a
// particle that meets a collider in its layer mask (and in a layer the layer matrix lets collide) sends OnParticleCollision to the emitter's scripts
// (with the object hit) and to the object hit (with the emitter), then bounces or dies. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position;
		public Vector3 velocity;
		public float energy;
		public float size;
		public Color color;
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit;
		public float minEmission = 10;
		public float maxEmission = 10;
		public float minEnergy = 1;
		public float maxEnergy = 1;
		public float minSize = 1;
		public float maxSize = 1;
		public Vector3 worldVelocity;
		public Vector3 localVelocity;
		public Vector3 rndVelocity;
		public float emitterVelocityScale;
		public bool useWorldSpace = true;
		/// <summary>Spawns a whole emission at once, each time the last particles are gone, while emit is on.</summary>
		public bool oneShot;
		[NonSerialized] readonly List<Particle> itsParticles = new List<Particle>();
		[NonSerialized] float itsEmitDebt;
		[NonSerialized] bool isEmitted;

		public int particleCount { get { return itsParticles.Count; } }

		public void ClearParticles() { itsParticles.Clear(); }

		public void Emit() { Emit(Mathf.RoundToInt(Random.Range(minEmission, maxEmission))); }

		public void Emit(int theCount)
		{
			for (int i = 0; i < theCount; i++) {
				Vector3 aVelocity = worldVelocity + (useWorldSpace ? transform.TransformDirection(localVelocity) : localVelocity)
					+ new Vector3(rndVelocity.x * Random.Range(-1f, 1f), rndVelocity.y * Random.Range(-1f, 1f), rndVelocity.z * Random.Range(-1f, 1f));
				Rigidbody aBody = GetComponentInParents();
				if (aBody && emitterVelocityScale != 0) aVelocity += aBody.velocity * emitterVelocityScale;
				Emit(useWorldSpace ? transform.position : Vector3.zero, aVelocity, Random.Range(minSize, maxSize), Random.Range(minEnergy, maxEnergy), Color.white);
			}
		}

		public void Emit(Vector3 thePosition, Vector3 theVelocity, float theSize, float theEnergy, Color theColor)
		{
			isEmitted = true;
			itsParticles.Add(new Particle { position = thePosition, velocity = theVelocity, size = theSize, energy = theEnergy, color = theColor });
		}

		public void Emit(Vector3 thePosition, Vector3 theVelocity, float theSize, float theEnergy, Color theColor, float theRotation, float theAngularVelocity)
		{
			Emit(thePosition, theVelocity, theSize, theEnergy, theColor);
		}

		Rigidbody GetComponentInParents()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				Rigidbody aBody = t.GetComponent<Rigidbody>();
				if (aBody) return aBody;
			}
			return null;
		}

		/// <summary>Advances the particles by the given time, as a frame of the player loop does.</summary>
		public void Simulate(float theStep)
		{
			if (emit && enabled && oneShot) {
				if (itsParticles.Count == 0) { Emit(); isEmitted = true; }
			} else if (emit && enabled) {
				itsEmitDebt += Random.Range(minEmission, maxEmission) * theStep;
				int aCount = Mathf.FloorToInt(itsEmitDebt);
				itsEmitDebt -= aCount;
				Emit(aCount);
				if (aCount > 0) isEmitted = true;
			}
			var aCollider = GetComponent<WorldParticleCollider>();
			List<Collider> aTargets = aCollider && aCollider.sendCollisionMessage && itsParticles.Count > 0 ? Physics.Colliders(aCollider.collidesWith) : null;
			for (int i = itsParticles.Count - 1; i >= 0; i--) {
				Particle p = itsParticles[i];
				p.energy -= theStep;
				Vector3 aFrom = useWorldSpace ? p.position : transform.TransformPoint(p.position);
				p.position += p.velocity * theStep;
				Vector3 aTo = useWorldSpace ? p.position : transform.TransformPoint(p.position);
				if (aTargets != null && p.energy > 0 && Hit(aFrom, aTo, gameObject.layer, aTargets, out Collider aHit, out Vector3 aNormal)) {
					Engine.Deliver(gameObject, "OnParticleCollision", aHit.gameObject);
					Engine.Deliver(aHit.gameObject, "OnParticleCollision", gameObject);
					p.energy -= aCollider.collisionEnergyLoss;
					p.velocity = (p.velocity - 2 * Vector3.Dot(p.velocity, aNormal) * aNormal) * aCollider.bounceFactor;
					if (p.velocity.magnitude < aCollider.minKillVelocity) p.energy = 0;
				}
				if (p.energy <= 0 || isDestroyed) itsParticles.RemoveAt(Math.Min(i, itsParticles.Count - 1));
				else itsParticles[i] = p;
			}
			var anAnimator = GetComponent<ParticleAnimator>();
			if (anAnimator && anAnimator.autodestruct && isEmitted && itsParticles.Count == 0) Object.Destroy(gameObject);
		}

		static bool Hit(Vector3 theFrom, Vector3 theTo, int theLayer, List<Collider> theTargets, out Collider theHit, out Vector3 theNormal)
		{
			theHit = null;
			theNormal = Vector3.zero;
			Vector3 aPath = theTo - theFrom;
			float aLength = aPath.magnitude, aBest = float.MaxValue;
			foreach (Collider aCollider in theTargets) {
				if (aCollider.isDestroyed || !aCollider.enabled) continue;
				if (Physics.GetIgnoreLayerCollision(theLayer, aCollider.gameObject.layer)) continue;
				if (aLength > 1e-6f && aCollider.Intersect(theFrom, aPath / aLength, 0, out float aDistance, out Vector3 aNormal) && aDistance <= aLength && aDistance < aBest) {
					aBest = aDistance; theHit = aCollider; theNormal = aNormal;
				} else if (theHit == null && aCollider.Contains(theTo, 0)) {
					theHit = aCollider; theNormal = -aPath.normalized;
				}
			}
			return theHit != null;
		}

		internal static void SimulateAll(float theStep)
		{
			foreach (GameObject anObject in Engine.SceneObjects()) {
				if (!anObject.activeInHierarchy) continue;
				foreach (Component aComponent in new List<Component>(anObject.Components))
					if (aComponent is ParticleEmitter && !aComponent.isDestroyed) ((ParticleEmitter)aComponent).Simulate(theStep);
			}
		}
	}

	/// <summary>The legacy particle animator: with autodestruct, the object goes once its particles, having been emitted, are all gone.</summary>
	public sealed class ParticleAnimator : Component
	{
		public bool autodestruct;
	}

	/// <summary>The legacy particle collider: which layers the emitter's particles meet, and what a meeting does.</summary>
	public sealed class WorldParticleCollider : Component
	{
		public int collidesWith = -1;
		public bool sendCollisionMessage = true;
		public float bounceFactor = 0.5f;
		public float collisionEnergyLoss = 1000;
		public float minKillVelocity;
	}
}
