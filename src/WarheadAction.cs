using UnityEngine;

// The warhead a bomber or a shell carries as a child. Its children FireEmitter1 and FireEmitter2 are
// the blast: their particles deal the damage through CompositeDamage. It goes off after SelfFire's
// delay, or, once UnlockFuse has armed it, when the carrier hits something or dies.
[System.Serializable]
public class WarheadAction : MonoBehaviour {
	private Transform itsTransform;
	private ParticleEmitter[] itsEmitters;
	// When a SelfFire goes off; infinity while none is pending.
	private float itsFireTime;
	private bool isFuseUnlocked;
	private bool isFired;

	public virtual void Awake() {
		itsTransform = transform;
		itsEmitters = new ParticleEmitter[] { FindEmitter("FireEmitter1"), FindEmitter("FireEmitter2") };
		itsFireTime = Mathf.Infinity;
		isFuseUnlocked = false;
		isFired = false;
	}

	public virtual void Update() {
		if(!isFired && itsFireTime <= Time.time) Detonate();
	}

	public virtual void SelfFire(float theDelay) {
		itsFireTime = Mathf.Min(itsFireTime, Time.time + theDelay);
	}

	// Locked, the warhead dies quietly with its carrier and bumps do nothing: bombers unlock it
	// near the player or once clear of their mother ship.
	public virtual void UnlockFuse() {
		isFuseUnlocked = true;
	}

	// LifeManager broadcasts this through the carrier when a collision hurts it (isImpactMessage).
	public virtual void ImpactOccurred() {
		if(isFuseUnlocked) Detonate();
	}

	// From the carrier's LifeManager as its life runs out. A pending SelfFire goes off too: a carrier
	// killed outright reaches this before the delay is over.
	public virtual void LifeOver() {
		if(isFuseUnlocked || itsFireTime < Mathf.Infinity) Detonate();
	}

	private void Detonate() {
		Transform myCarrier;
		LifeManager myLifeManager;
		float myLifeTime;

		if(isFired) return;
		isFired = true;
		myLifeTime = 0;
		foreach(ParticleEmitter myEmitter in itsEmitters) {
			if(myEmitter) {
				myEmitter.Emit();
				myLifeTime = Mathf.Max(myLifeTime, myEmitter.maxEnergy);
			}
		}
		// Loosed from the carrier, so the blast outlives it.
		myCarrier = itsTransform.parent;
		itsTransform.parent = null;
		if(myCarrier) {
			myLifeManager = myCarrier.GetComponent<LifeManager>();
			// A carrier still alive is stopped (LifeManager and armaments take BombActivate) and
			// removed; one already dying is left for its LifeManager to finish.
			if(!myLifeManager || myLifeManager.GetLifeActive()) {
				myCarrier.BroadcastMessage("BombActivate", SendMessageOptions.DontRequireReceiver);
				Destroy(myCarrier.gameObject);
			}
		}
		Destroy(gameObject, myLifeTime);
	}

	private ParticleEmitter FindEmitter(string theName) {
		Transform myChild = transform.Find(theName);
		return myChild ? myChild.particleEmitter : null;
	}
}
