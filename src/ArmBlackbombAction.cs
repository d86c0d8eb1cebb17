/*
 * Launches two bombs, one up-left and one up-right of the transform, during a physics step. It
 * fires only when two diagonal raycasts across the launch area hit nothing. TriggerOn starts
 * FireSequence, which sets the fire flag and waits at least 0.7 seconds. The sequence then stays
 * busy until FixedUpdate has actually launched and cleared the flag. Each bomb takes this object's
 * layer, the runtime shell level and the luck level given to SetLuckLevel.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class ArmBlackbombAction	:	ArmamentAction {

		public GameObject					itsBlackbomb;
		
		private	Transform					itsTransform;
		private	Rigidbody					itsRootRigidbody;
		private	AudioSource				itsAudioSource;
		/// <summary>
		/// Starts at 1 in Awake and is replaced by the runtime level in Start.
		/// </summary>
		private	int						itsShellLevel;
		private	int						itsLuckLevel;

		private	bool						itsFireTrigger;
		private	bool						isFireActive;

		/// <summary>
		/// These are the corners of a square in the local x-y plane. They serve as ray origins and
		/// directions, and, halved, as spawn points.
		/// </summary>
		private static Vector3		itsVectorUL = new Vector3( -1, 1, 0 );
		private static Vector3		itsVectorUR = new Vector3( 1, 1, 0 );
		private static Vector3		itsVectorDL = new Vector3( -1, -1, 0 );
		private static Vector3		itsVectorDR = new Vector3( 1, -1, 0 );
		
		/// <summary>
		/// Launch velocities in local space: mostly upward, spread 40 units to each side.
		/// </summary>
		private static Vector3		itsFireVelocityL = new Vector3( -40, 150, 0 );
		private static Vector3		itsFireVelocityR = new Vector3( 40, 150, 0 );
		
		public override void Awake () {
			itsTransform = transform;
			itsAudioSource = audio;
			itsShellLevel = 1;
			itsLuckLevel = 0;
			itsFireTrigger = false;
			isFireActive = false;
		}
		
		public override void Start () {
			itsRootRigidbody = itsTransform.root.rigidbody;
			itsShellLevel = GetRuntimeLevel();
		}
		
		public override void FixedUpdate () {
			GameObject theProjectile1 = null;
			GameObject theProjectile2 = null;
			if ( itsFireTrigger ) {
				// One ray runs from the lower-right corner toward the upper-left and the other
				// from the lower-left toward the upper-right. If either one hits, nothing spawns
				// and itsFireTrigger stays set, so the test repeats every physics step until both
				// are clear.
				if ( !Physics.Raycast( itsTransform.TransformPoint(itsVectorDR), itsTransform.TransformDirection(itsVectorUL), 2.26f ) && !Physics.Raycast( itsTransform.TransformPoint(itsVectorDL), itsTransform.TransformDirection(itsVectorUR), 2.26f ) ) {
					if (itsAudioSource) itsAudioSource.Play();
					theProjectile1 = (GameObject)Instantiate( itsBlackbomb, itsTransform.TransformPoint( itsVectorUL * 0.5f ), itsTransform.rotation );
					theProjectile1.layer = gameObject.layer;
					theProjectile1.GetComponent<BlackbombController>().SetShellLevel( itsShellLevel, itsLuckLevel );
					theProjectile2 = (GameObject)Instantiate( itsBlackbomb, itsTransform.TransformPoint( itsVectorUR * 0.5f ), itsTransform.rotation );
					theProjectile2.layer = gameObject.layer;
					theProjectile2.GetComponent<BlackbombController>().SetShellLevel( itsShellLevel, itsLuckLevel );
					if (itsRootRigidbody) {
						// Each bomb gets twice the root's velocity plus its launch velocity turned
						// into world space. With the root at rest and no rotation, the left bomb
						// flies at (-40, 150, 0).
						theProjectile1.rigidbody.velocity = itsRootRigidbody.velocity * 2 + itsTransform.TransformDirection( itsFireVelocityL );
						theProjectile2.rigidbody.velocity = itsRootRigidbody.velocity * 2 + itsTransform.TransformDirection( itsFireVelocityR );
					}
					else {
						theProjectile1.rigidbody.velocity = itsTransform.TransformDirection( itsFireVelocityL );
						theProjectile2.rigidbody.velocity = itsTransform.TransformDirection( itsFireVelocityR );
					}
					// Clearing the flag here is what lets FireSequence finish.
					itsFireTrigger = false;
				}
			}
		}
		
		public override void SetLuckLevel ( int theLevel ) {
			itsLuckLevel = theLevel;
		}
		
		public override void TriggerOn () {
			if ( !isFireActive ) StartCoroutine( FireSequence() );
		}
		
		private IEnumerator FireSequence() {
			isFireActive = true;
			itsFireTrigger = true;
			yield return new WaitForSeconds(0.7f);
			while( itsFireTrigger ) yield return null;
			isFireActive = false;
		}
		
		public override bool GetStatus () {
			return isFireActive;
		}
		
		public override int GetArmamentId () {
			return 84;
		}
		
		public override string GetDisplayName () {
			return "Blackbomb";
		}
		
		public override Vector4 GetActionRange () {
			return new Vector4( 50, 15, 0.4f, 0.75f );
		}
		
		public override int WreckToLevel ( int theWreckCount ) {
			if ( theWreckCount < 50 ) {
				if ( theWreckCount < 5 ) return 0;
				else if ( theWreckCount < 15 ) return 1;
				else return 2;
			}
			else {
				if ( theWreckCount < 150 ) return 3;
				else if ( theWreckCount < 500 ) return 4;
				else return 5;
			}
		}
		
		public override void Main () {}
}
