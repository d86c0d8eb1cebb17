/*
 * While toggled on, this pushes every body carrying a DamageDetector within 28 units away from its
 * centre, once per frame. TriggerOn flips the state together with audio and particle emission,
 * while TriggerOut only switches it off and also clears the particles. Start must run first to
 * find the EffectEmitter child.
 */
using UnityEngine;

public class ArmMeteordriverAction : ArmamentAction
{
	public float itsPower;

	private Transform itsTransform;
	private AudioSource itsAudioSource;
	private GameObject itsEmitter;
	private ParticleEmitter itsEmitterComponent;

	private bool isPowerActive;

	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		isPowerActive = false;
	}

	public override void Start()
	{
		itsEmitter = itsTransform.Find("EffectEmitter").gameObject;
		itsEmitterComponent = itsEmitter.particleEmitter;
		// A panLevel of 0 plays the sound as 2D, so on the player's own rig its volume does not
		// depend on position.
		if(itsTransform.root.tag == "Player"){	//for player
			itsAudioSource.panLevel = 0f;
		}
	}

	public override void Update()
	{
		if(isPowerActive == true){
			//rough-sphere-cast
			Collider[] itsCollisions = Physics.OverlapSphere(itsTransform.position, 28f);
			if(itsCollisions != null){
				Transform itsBase = itsTransform.root;
				foreach(Collider itsCheck in itsCollisions){
					// Colliders under this object's own root are skipped, so the field never
					// pushes its owner.
					if(itsCheck.transform.root != itsBase){
						DamageDetector itsDetector = (DamageDetector)itsCheck.GetComponent(typeof(DamageDetector));
						// Only detectors that pass the RefMainBody check get pushed.
						if(itsDetector && itsDetector.RefMainBody()){
							// The push has a fixed size of itsPower whatever the distance, so a
							// body 5 units away and one 25 units away get the same push.
							Vector3 itsDirection = (itsCheck.transform.position - itsTransform.position).normalized * itsPower;
							itsDetector.HitForce(itsDirection, 1);
						}
					}
				}
			}
		}
	}

	//In
	public override void TriggerOn()
	{
		if(isPowerActive == true){
			isPowerActive = false;
			// Toggling off stops emission but leaves existing particles until they expire;
			// TriggerOut clears them at once.
			itsAudioSource.Stop();
			itsEmitterComponent.emit = false;
		}else{
			isPowerActive = true;
			itsAudioSource.Play();
			itsEmitterComponent.emit = true;
		}
	}

	//Out
	public override void TriggerOut()
	{
		if(isPowerActive == true){
			isPowerActive = false;
			itsAudioSource.Stop();
			itsEmitterComponent.emit = false;
			itsEmitterComponent.ClearParticles();
		}
	}

	public override bool GetStatus() { return isPowerActive; }
	public override int GetArmamentId() { return 16; }
	public override string GetDisplayName() { return "Meteordriver"; }
	public override bool GetOffsetMode() { return false; }

	//W:StatusTime(infinity)
	public override Vector4 GetActionRange() { return new Vector4(28, 180, 0, -1); }
	/// <summary>
	/// Counts below 5 give 0, and everything else gives 1.
	/// </summary>
	public override int WreckToLevel(int theWreckCount)
	{
		int itsLevel;
		if(theWreckCount < 5){ itsLevel = 0; }	//for normal enemy
		else{ itsLevel = 1; }	//for boss
		return itsLevel;
	}
}
