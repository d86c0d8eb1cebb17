/*
 * Moves a sticky shell in FixedUpdate. It flies forward, sticks to the first collider its raycast
 * finds, and then pushes that object's DamageDetector on every physics step. itsFirePhase runs 0
 * setup, 1 parented launch with a layer-limited ray, 2 free flight against any collider, 3 decide,
 * 4 push, 5 timed linger, 8 destroy and 9 done.
 */
using UnityEngine;

[System.Serializable]
public class StickyfireController : MonoBehaviour {
	public float itsSpeed;
	public float itsPower;

	private Transform itsTransform;
	private AudioSource itsAudioSource;
	private ParticleEmitter itsEffectEmitter;
	private Vector2 itsInitialVelocity;
	private float itsStartTime;
	private DamageDetector itsStickTarget;
	private float itsPowerRate;
	private float itsLuckShift;
	private float itsActualPower;
	private int itsFirePhase;
	private int itsStickMask;

	public virtual void Awake() {
		itsTransform = transform;
		itsAudioSource = audio;
		itsStickTarget = null;
		itsPowerRate = 1;
		itsLuckShift = 1;
		itsActualPower = itsPower;
		itsFirePhase = 0;
		// Layers 11 to 15 are stick targets, except that a shell on layer 11 leaves out layer 12.
		itsStickMask =  ((gameObject.layer != 11) ? 1<<11 | 1<<12 | 1<<13 | 1<<14 | 1<<15 : 1<<11 | 1<<13 | 1<<14 | 1<<15);
	}

	public virtual void Start() {
		// Needs a child named EffectEmitter, and gives it the shell's layer.
		itsEffectEmitter = itsTransform.Find("EffectEmitter").particleEmitter;
		itsEffectEmitter.gameObject.layer = gameObject.layer;
	}

	public virtual void FixedUpdate() {
		Rigidbody myBody;
		RaycastHit myStickHit;
		switch(itsFirePhase) {
		case 0:
			myBody = itsTransform.root.rigidbody;
			if(myBody) {
				itsInitialVelocity = myBody.velocity;
			} else {
				itsInitialVelocity = Vector2.zero;
			}
			itsStartTime = Time.time;
			itsEffectEmitter.Simulate(0.1f);
			itsFirePhase = 1;
			break;
		case 1:
			// The probe reaches three steps of travel ahead of the shell.
			if(Physics.Raycast(itsTransform.position,itsTransform.up,out myStickHit,itsSpeed * 3 * Time.deltaTime,itsStickMask)) {
				itsStickTarget = (DamageDetector)myStickHit.collider.GetComponent(typeof(DamageDetector));
				itsAudioSource.Play();
				itsTransform.position = myStickHit.point;
				itsTransform.parent = myStickHit.collider.transform;
				itsFirePhase = 3;
			} else {
				itsTransform.Translate(0,itsSpeed * Time.deltaTime,0);
				// After 0.07 seconds the shell detaches from its launcher and moves on in world
				// space.
				if(0.07f < (Time.time - itsStartTime)) {
					itsTransform.parent = null;
					itsFirePhase = 2;
				}
			}
			break;
		case 2:
			if(Physics.Raycast(itsTransform.position,itsTransform.up,out myStickHit,itsSpeed * 3 * Time.deltaTime)) {
				itsStickTarget = (DamageDetector)myStickHit.collider.GetComponent(typeof(DamageDetector));
				itsAudioSource.Play();
				itsTransform.position = myStickHit.point;
				itsTransform.parent = myStickHit.collider.transform;
				itsFirePhase = 3;
			} else {
				// Adds the launcher's velocity at fire time, decaying as 1/(1+5t): at t = 0.2 s it
				// adds half of that velocity, and at 1 s a sixth.
				itsTransform.Translate((itsTransform.up * itsSpeed + (Vector3)(itsInitialVelocity / (1 + (Time.time - itsStartTime) * 5))) * Time.deltaTime,Space.World);
				// A shell that has not stuck to anything expires after 1.36 s.
				if(1.36f < (Time.time - itsStartTime)) {
					itsFirePhase = 8;
				}
			}
			break;
		case 3:
			// A collider without a DamageDetector leaves the shell to linger for 0.5 s before it
			// is destroyed.
			if(itsStickTarget) {
				itsFirePhase = 4;
			} else {
				itsStartTime = Time.time;
				itsFirePhase = 5;
			}
			break;
		case 4:
			// Nothing in this class moves the shell out of phase 4, so the push repeats every
			// step, directed from the shell toward the target's origin.
			itsStickTarget.HitRadius(itsActualPower * (itsStickTarget.transform.position - itsTransform.position).normalized,1,true);
			break;
		case 5:
			if(0.5f < (Time.time - itsStartTime)) {
				itsFirePhase = 8;
			}
			break;
		case 8:
			Destroy(gameObject);
			// Phase 9 keeps later steps from calling Destroy again.
			itsFirePhase = 9;
			break;
		default:
			break;
		}
	}

	public virtual void SetShellLevel(int theLevel,int theLuck) {
		itsPowerRate = theLevel;
		// Level scales power linearly and luck adds 1% per point: level 2 with luck 10 gives
		// itsPower*2*1.1.
		itsLuckShift = 1 + theLuck * 0.01f;
		itsActualPower = itsPower * itsPowerRate * itsLuckShift;
	}

	public virtual void Main() {
	}
}
