/*
 * Base controller for enemies. Awake caches the transform and sibling components. The Start
 * coroutine then spawns the optional armament, warhead and wreck-releaser prefabs as children and
 * gives its own layer to any children still on layer 0. After a 0.1 second wait it passes the
 * shared player target and the armament to the sentry, navigator, gunner and arm switcher.
 * itsPhase gates Update, so MainControll, fed with the sentry's angle, distance, speed and camera
 * distance, starts only 0.2 seconds after StartControll. Subclasses override StartControll,
 * MainControll and GetEnemyId; the base MainControll prints an error and pauses the editor.
 */
using UnityEngine;
using System.Collections;

public class EnemyMainController : MonoBehaviour
{
	public GameObject itsArmament;
	public float itsArmamentOffset;
	public GameObject itsWarhead;
	public GameObject itsWreckReleaser;
	public float itsWreckReleaseRate;

	/// <summary>
	/// Static, so every enemy shares it; the first Start that finds it unset looks it up by the
	/// "Player" tag, and later enemies reuse that object.
	/// </summary>
	public static GameObject itsTarget;

	// cache
	protected Transform itsTransform;

	// component
	private EnemySentry itsSentry;
	protected EnemyNavigator itsNavigator;
	protected EnemyGunner itsGunner;
	protected EnemyArmSwitcher itsArmSwitcher;
	protected ThrustMotor itsThrustMotor;
	private ArmamentAction itsArmamentAction;
	protected WarheadAction itsWarheadAction;
	protected WreckReleaserController itsWreckReleaserController;

	private int itsPhase; // 0 == Awake, 1 == Start, 2 == Update

	protected Vector2 itsProwlCenter;
	protected float itsProwlRange;

	public virtual void Awake ()
	{
		// get cache
		itsTransform = transform;

		// get component
		itsSentry = (EnemySentry)GetComponent (typeof(EnemySentry));
		itsNavigator = (EnemyNavigator)GetComponent (typeof(EnemyNavigator));
		itsGunner = (EnemyGunner)GetComponent (typeof(EnemyGunner));
		itsArmSwitcher = (EnemyArmSwitcher)GetComponent (typeof(EnemyArmSwitcher));
		itsThrustMotor = (ThrustMotor)GetComponent (typeof(ThrustMotor));

		itsPhase = 0;

		itsProwlCenter = Vector2.zero;
		// A negative range means no prowl area is set; subclasses test 0 <= itsProwlRange to
		// choose ProwlAround over GoFree until SetProwlArea gives a range of zero or more.
		itsProwlRange = -1;
	}

	public virtual IEnumerator Start ()
	{
		GameObject theArmament;
		GameObject theWarhead;
		GameObject theWreckReleaser;
		Component[] theTransforms;

		if (!itsTarget)
			itsTarget = GameObject.FindWithTag ("Player");

		if (itsArmament) {
			// The armament is placed itsArmamentOffset units along the enemy's up axis and
			// parented so it moves with the enemy, then put on the enemy's layer.
			theArmament = (GameObject)Instantiate (itsArmament, itsTransform.position + itsTransform.up * itsArmamentOffset, itsTransform.rotation);
			theArmament.transform.parent = itsTransform;
			itsArmamentAction = (ArmamentAction)theArmament.GetComponent (typeof(ArmamentAction));
			itsArmamentAction.SetLayer (gameObject.layer);
		} else
			itsArmamentAction = null;

		if (itsWarhead) {
			theWarhead = (GameObject)Instantiate (itsWarhead, itsTransform.position, itsTransform.rotation);
			theWarhead.transform.parent = itsTransform;
			itsWarheadAction = (WarheadAction)theWarhead.GetComponent (typeof(WarheadAction));
		} else
			itsWarheadAction = null;

		if (itsWreckReleaser) {
			theWreckReleaser = (GameObject)Instantiate (itsWreckReleaser, itsTransform.position, itsTransform.rotation);
			theWreckReleaser.transform.parent = itsTransform;
			itsWreckReleaserController = (WreckReleaserController)theWreckReleaser.GetComponent (typeof(WreckReleaserController));
			// The wreck releaser gets the subclass's GetEnemyId override, so each enemy type sets
			// its own wreck id here.
			itsWreckReleaserController.SetupWreck (GetEnemyId (), itsWreckReleaseRate);
		} else
			itsWreckReleaserController = null;

		// Inactive children are included (true); only children still on layer 0 are moved to the
		// enemy's layer, so children that already have another layer keep it.
		theTransforms = GetComponentsInChildren (typeof(Transform), true);
		if (theTransforms != null)
			foreach (Component theTransform in theTransforms) {
				if (theTransform.gameObject.layer == 0)
					theTransform.gameObject.layer = gameObject.layer;
			}

		// Component wiring waits for this pause; until itsPhase reaches 2, Update skips
		// MainControll, so no sentry values are read before the wiring is done.
		yield return new WaitForSeconds (0.1f);

		if (itsSentry)
			itsSentry.SetTarget (itsTarget);
		if (itsNavigator)
			itsNavigator.SetupComponents (itsThrustMotor, itsGunner);
		// The gunner and arm switcher receive an armament only when one was spawned; without
		// itsArmament neither gets SetupArmament.
		if (itsArmamentAction) {
			if (itsGunner)
				itsGunner.SetupArmament (itsArmamentAction);
			if (itsArmSwitcher)
				itsArmSwitcher.SetupArmament (itsArmamentAction);
		}

		itsPhase = 1;

		StartControll ();

		yield return new WaitForSeconds (0.2f);

		// MainControll begins 0.2 seconds after StartControll, so the fields a subclass sets in
		// StartControll are in place before its first MainControll.
		itsPhase = 2;
	}

	public virtual void Update ()
	{
		if (itsPhase == 2) {
			// Unlike Start, this reads itsSentry without a null check, so any enemy that reaches
			// phase 2 needs an EnemySentry component.
			MainControll (itsSentry.GetAngle (), itsSentry.GetDistance (), itsSentry.GetSpeed (), itsSentry.GetCameraDistance ());
		}
	}

	public virtual void StartControll ()
	{
	}

	public virtual void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance)
	{
		print ("error on enemy " + GetEnemyId ());
		Debug.Break ();
	}

	public virtual void LifeCritical () {}
	public virtual void DockingAction (bool theStatus) {}
	public virtual void ImpactOccurred () {}
	public virtual void Main () {}

	public virtual int GetEnemyId ()
	{
		return 0;
	}

	public virtual void SetProwlArea (Vector3 theProwlArea)
	{
		itsProwlCenter = theProwlArea;
		// The z component carries the range, while x and y become the center through the Vector2
		// conversion; for example (40, 10, 25) prowls within 25 around (40, 10), and a negative z
		// leaves prowling off.
		itsProwlRange = theProwlArea.z;
		itsNavigator.SetProwlArea (itsProwlCenter, itsProwlRange);
	}
}
