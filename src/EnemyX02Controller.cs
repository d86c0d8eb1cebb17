/*
 * Turret enemy that runs a four-step gun cycle on each update: the open animation plays, one
 * FireDirection shot follows once the animation ends, the gun holds for half a second and then
 * plays the close animation, after which a 5 second cooldown starts. It also turns left whenever
 * the target is within 50 units. Withdraw starts GoawaySequence, which blocks new gun cycles,
 * waits for the current cycle to close, then shows an effect and destroys the enemy.
 */
using UnityEngine;
using System.Collections;

public class EnemyX02Controller : EnemyMainController
{
	public GameObject itsGoawayEffect;

	private Animation itsAnimation;
	private int itsGunPhase; // 0 == close, 1 == opening, 2 == waiting, 3 == closing
	private float itsGunPhaseLimit;
	private bool itsGoawayFlag;

	public override void StartControll ()
	{
		itsAnimation = itsTransform.Find ("X02").animation;
		itsGunPhase = 0;
		itsGunPhaseLimit = 0;
		itsGoawayFlag = false;
	}

	public override void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance)
	{
		switch (itsGunPhase) {
		case 0:
			// The gun opens only if the target is more than 10 and less than 25 units away, within
			// 10 degrees, slower than 20, the cooldown has passed and no withdrawal has begun; for
			// example distance 15, angle 5, speed 8 opens it.
			if (itsGoawayFlag || theTargetDistance >= 25 || Mathf.Abs (theTargetAngle) >= 10 || theTargetSpeed >= 20 || 10 >= theTargetDistance || itsGunPhaseLimit >= Time.time)
				break;
			itsGunPhase = 1;
			itsAnimation.Play ("X02_anim_open");
			break;
		case 1:
			if (!itsAnimation.isPlaying) {
				itsGunner.FireDirection (theTargetAngle, theTargetDistance, theTargetSpeed);
				itsGunPhase = 2;
				itsGunPhaseLimit = Time.time + 0.5f;
			}
			break;
		case 2:
			if (itsGunPhaseLimit < Time.time) {
				itsGunPhase = 3;
				itsAnimation.Play ("X02_anim_close");
			}
			break;
		case 3:
			if (!itsAnimation.isPlaying) {
				itsGunPhase = 0;
				itsGunPhaseLimit = Time.time + 5;
			}
			break;
		}

		if (theTargetDistance < 50)
			itsNavigator.TurnLeft ();
	}

	public virtual void Withdraw ()
	{
		if (!itsGoawayFlag)
			StartCoroutine (GoawaySequence ());
	}

	public virtual IEnumerator GoawaySequence ()
	{
		itsGoawayFlag = true;

		yield return new WaitForSeconds (0.5f);

		// Waits each frame until the gun cycle is back at 0, so the enemy never leaves with the
		// gun open.
		while (0 < itsGunPhase)
			yield return null;

		GameObject theEffectInstance = (GameObject)Instantiate (itsGoawayEffect, itsTransform.position - Vector3.forward, Quaternion.identity);
		theEffectInstance.transform.parent = itsTransform;

		yield return new WaitForSeconds (1);
		// The effect is unparented before Destroy so it is not destroyed along with the enemy.
		theEffectInstance.transform.parent = null;
		Destroy (gameObject);
	}

	public override int GetEnemyId ()
	{
		return 2;
	}
}
