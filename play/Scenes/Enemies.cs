// The enemy and obstacle prefabs the battle field's EnemyFieldManager deploys by id, built from their parts
// as the game's prefabs are: a craft (rigidbody on the plane, ThrustMotor with its body, LifeManager with
// its explosion, a hull that takes the hits), an enemy's sentry, navigator, luck, gunner or arm switcher
// with its armament, warhead and wreck releaser, and the docked parts and children its controller looks up.
// Each prefab is named after its controller (EnemyX99Controller: EnemyX99Prefab, which X98 looks for).
using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>Fills the manager's tables: enemy prefabs by enemy id, obstacle prefabs by obstacle id.
		/// Enemy n fires armament n of the store; its numbers are life, armour, hull size, top speed, turn
		/// rate (rad/s) and wreck release rate.</summary>
		internal static void Enemies(EnemyFieldManager theManager, GameObject[] theArmaments, GameObject theWreck)
		{
			EnemyX02Controller aMinion = Gunner(Animated(Enemy<EnemyX02Controller>(60, 1, 1.5f, 0, 1.5f, 0.2f), "X02"), theArmaments);
			aMinion.itsGoawayEffect = Effect("GoawayEffect");
			foreach (EnemyMainController anEnemy in new EnemyMainController[] {
				Enemy<EnemyT00Controller>(30, 1, 1.5f, 8, 2),
				Gunner(Enemy<EnemyA01Controller>(40, 1, 1.2f, 14, 3, 0.3f), theArmaments),
				aMinion,
				Switcher(Enemy<EnemyX03Controller>(300, 2, 3, 10, 1.5f, 0.5f), theArmaments),
				Switcher(Enemy<EnemyX07Controller>(200, 1.5f, 2, 16, 2.5f, 0.5f), theArmaments),
				Switcher(Enemy<EnemyD09Controller>(80, 1, 1.5f, 10, 2, 0.3f), theArmaments),
				Warhead(Switcher(Enemy<EnemyM10Controller>(50, 1, 1.2f, 0, 2, 0.3f), theArmaments), 4),
				G12(theArmaments),
				Warhead(Switcher(Enemy<EnemyM14Controller>(40, 1, 1.2f, 12, 2, 0.2f), theArmaments), 3),
				Blip(Switcher(Enemy<EnemyX15Controller>(100, 1.5f, 2, 0, 1.5f, 0.3f), theArmaments)),
				Switcher(Enemy<EnemyE16Controller>(60, 1, 1.5f, 0, 1.5f, 0.3f), theArmaments),
				Gunner(Enemy<EnemyA17Controller>(50, 1, 1.2f, 14, 3, 0.3f), theArmaments),
				M19(theArmaments),
				Switcher(Enemy<EnemyX21Controller>(150, 2, 2, 0, 1.5f, 0.4f), theArmaments),
				Gunner(Enemy<EnemyA22Controller>(40, 1, 1.2f, 16, 3, 0.3f), theArmaments),
				Gunner(Enemy<EnemyA26Controller>(80, 1.5f, 1.5f, 15, 3, 0.5f), theArmaments),
				M29(theArmaments),
				Gunner(Enemy<EnemyM30Controller>(60, 1, 1.5f, 12, 2, 0.3f), theArmaments),
				Gunner(Enemy<EnemyB31Controller>(70, 1, 1.5f, 12, 2.5f, 0.3f), theArmaments),
				Gunner(Enemy<EnemyF32Controller>(45, 1, 1.2f, 18, 3, 0.3f), theArmaments),
				Gunner(Enemy<EnemyF33Controller>(45, 1, 1.2f, 18, 3, 0.3f), theArmaments),
				Switcher(Enemy<EnemyG35Controller>(600, 3, 5, 0, 0.5f, 0.8f), theArmaments),
				X38(theArmaments),
				Gunner(Enemy<EnemyF40Controller>(50, 1, 1.2f, 18, 3, 0.3f), theArmaments),
				Switcher(Enemy<EnemyD41Controller>(80, 1, 1.5f, 12, 2, 0.3f), theArmaments),
				Gunner(Enemy<EnemyA43Controller>(60, 1, 1.3f, 14, 3, 0.3f), theArmaments),
				Switcher(Enemy<EnemyD46Controller>(80, 1, 1.5f, 12, 2, 0.3f), theArmaments),
				D47(theArmaments),
				Gunner(Enemy<EnemyX48Controller>(60, 1, 1.5f, 14, 3, 0.3f), theArmaments),
				Gunner(Enemy<EnemyF52Controller>(50, 1, 1.2f, 18, 3, 0.3f), theArmaments),
				Switcher(Animated(Enemy<EnemyD53Controller>(80, 1.5f, 1.5f, 10, 2, 0.3f), "D53"), theArmaments),
				Switcher(Enemy<EnemyX54Controller>(60, 1, 1.5f, 0, 1.5f, 0.2f), theArmaments),
				Warhead(Switcher(Enemy<EnemyM55Controller>(40, 1, 1.2f, 0, 1.5f, 0.2f), theArmaments), 3),
				Gunner(Enemy<EnemyA58Controller>(50, 1, 1.2f, 14, 3, 0.3f), theArmaments),
				Gunner(Enemy<EnemyA59Controller>(50, 1, 1.2f, 14, 3, 0.3f), theArmaments),
				Switcher(Enemy<EnemyD60Controller>(100, 1.5f, 2, 12, 2, 0.3f), theArmaments),
				Gunner(Enemy<EnemyA61Controller>(50, 1, 1.2f, 14, 3, 0.3f), theArmaments),
				Switcher(Enemy<EnemyE63Controller>(150, 2, 2, 0, 1.5f, 0.4f), theArmaments),
				Gunner(Enemy<EnemyE65Controller>(60, 1, 1.5f, 10, 2, 0.3f), theArmaments),
				X66(theArmaments, aMinion.gameObject),
				A67(theArmaments),
				X70(theArmaments),
				Gunner(Enemy<EnemyF72Controller>(50, 1, 1.2f, 18, 3, 0.3f), theArmaments),
				Gunner(Enemy<EnemyX73Controller>(60, 1, 1.3f, 14, 3, 0.3f), theArmaments),
				X74(theArmaments),
				Switcher(Enemy<EnemyB77Controller>(100, 1.5f, 1.8f, 16, 2.5f, 0.4f), theArmaments),
				Gunner(Enemy<EnemyA80Controller>(60, 1, 1.3f, 16, 3, 0.3f), theArmaments),
				Gunner(Enemy<EnemyX81Controller>(80, 1.5f, 1.5f, 20, 2.5f, 0.4f), theArmaments),
				Gunner(Enemy<EnemyB84Controller>(80, 1.5f, 1.8f, 12, 2, 0.3f), theArmaments),
				Switcher(Enemy<EnemyD85Controller>(100, 1.5f, 2, 0, 1.5f, 0.3f), theArmaments),
				Warhead(Gunner(Enemy<EnemyX86Controller>(60, 1, 1.5f, 14, 2.5f, 0.3f), theArmaments), 4),
				Gunner(Enemy<EnemyX87Controller>(200, 2, 2, 20, 3, 0.8f), theArmaments),
				Switcher(Enemy<EnemyD88Controller>(80, 1, 1.5f, 12, 2, 0.3f), theArmaments),
				Impacted(Switcher(Enemy<EnemyD89Controller>(80, 1, 1.5f, 14, 2.5f, 0.3f), theArmaments)),
				Switcher(Enemy<EnemyX93Controller>(100, 1.5f, 1.8f, 12, 2, 0.4f), theArmaments),
				Collector(Switcher(Enemy<EnemyE94Controller>(60, 1, 1.5f, 14, 2.5f, 0.3f), theArmaments)),
				Switcher(Enemy<EnemyD95Controller>(80, 1, 1.5f, 12, 2, 0.3f), theArmaments),
				Gunner(Enemy<EnemyX98Controller>(150, 2, 1.8f, 18, 3, 0.5f), theArmaments),
				Warhead(Switcher(Enemy<EnemyX99Controller>(1500, 3, 5, 8, 1, 1), theArmaments), 6)
			}) theManager.itsEnemies[anEnemy.GetEnemyId()] = anEnemy.gameObject;

			// Every enemy the field deploys may leave a wreck; docked parts leave none (a G12b rim would
			// count as the colony core).
			GameObject aReleaser = Engine.Prefab("WreckReleaser");
			aReleaser.AddComponent<WreckReleaserController>().itsWreck = theWreck;
			foreach (GameObject anEnemy in theManager.itsEnemies)
				if (anEnemy) anEnemy.GetComponent<EnemyMainController>().itsWreckReleaser = aReleaser;

			// 0: the Exercise Field's 4 x 4 grid of targets; 1: the Asterold Belt's rocks, which burst into
			// stones; 3: the spectre at (0, 1000), never destroyed: the extra stage waits for one obstacle
			// to be left and removes it itself; 4: the monument the extra stage raises at the centre and
			// waits to see destroyed.
			theManager.itsObstacles[0] = Obstacle<ObstacleTargetController>(30, 1, 2, 0.5f).gameObject;
			ObstacleRockController aRock = Obstacle<ObstacleRockController>(60, 2, 3, 0.3f);
			aRock.itsStartWait = 0.5f;
			GameObject aStone = Craft("StonePrefab", "ObstacleBody", ObstacleLayer, 10, 1, 0.5f, 0, 0);
			aRock.GetComponent<LifeManager>().itsExplosion.AddComponent<RockExplosionAction>().itsStone = aStone;
			theManager.itsObstacles[1] = aRock.gameObject;
			theManager.itsObstacles[3] = Obstacle<ObstacleSpectreController>(0, 1, 2.5f, 0.3f).gameObject;
			ObstacleMonumentController aMonument = Obstacle<ObstacleMonumentController>(500, 2, 4, 1);
			Part("SubLight", Blip(aMonument).transform.Find("BlipPlane").gameObject).AddComponent<Light>().enabled = false;
			theManager.itsObstacles[4] = aMonument.gameObject;
		}

		/// <summary>A craft's root: a rigidbody kept on the plane, a ThrustMotor with its kinematic body (the
		/// hull mesh), a LifeManager with its explosion (none when theLife is 0: it cannot be destroyed) and a
		/// hull whose DamageDetector divides each hit by theArmour.</summary>
		static GameObject Craft(string theName, string theTag, int theLayer, float theLife, float theArmour, float theSize, float theSpeed, float theTurn)
		{
			GameObject aCraft = Engine.Prefab(theName);
			aCraft.tag = theTag;
			aCraft.layer = theLayer;
			ThrustMotor aMotor = Motor(aCraft, theSize, 0.5f);
			aMotor.itsBody.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = theName };
			aMotor.itsMaxSpeed = theSpeed;
			aMotor.itsMaxThrust = theSpeed * 2;
			aMotor.itsMaxRotate = theTurn;
			aMotor.itsExternalForceRate = 1 / theSize;
			if (0 < theLife) {
				LifeManager aLife = aCraft.AddComponent<LifeManager>();
				aLife.itsMaxLife = theLife;
				aLife.itsMaxRepair = theLife / 4;
				aLife.itsCriticalRate = 0.3f;
				aLife.itsExplosion = Echoed(Effect(theSize < 2 ? "ExplosionS" : "ExplosionL"));
			}
			DamageDetector aDetector = Hull(aCraft, theSize).AddComponent<DamageDetector>();
			aDetector.isMainBody = true;
			aDetector.itsImpactDefenceA = aDetector.itsBlastDefenceA = aDetector.itsRadiusDefenceA = theArmour;
			aDetector.itsImpactDefenceB = 1;
			return aCraft;
		}

		/// <summary>An enemy named after its controller: tag EnemyBody on the enemy layer, the craft, its luck,
		/// sentry, navigator and controller.</summary>
		static T Enemy<T>(float theLife, float theArmour, float theSize, float theSpeed, float theTurn, float theWreckRate = 0) where T : EnemyMainController
		{
			GameObject anEnemy = Craft(typeof(T).Name.Replace("Controller", "Prefab"), "EnemyBody", EnemyLayer, theLife, theArmour, theSize, theSpeed, theTurn);
			anEnemy.AddComponent<LuckManagerE>();
			anEnemy.AddComponent<EnemySentry>();
			anEnemy.AddComponent<EnemyNavigator>();
			T aController = anEnemy.AddComponent<T>();
			aController.itsWreckReleaseRate = theWreckRate;
			return aController;
		}

		/// <summary>The enemy aims its armament (none without a store).</summary>
		static T Gunner<T>(T theEnemy, GameObject[] theArmaments = null) where T : EnemyMainController
		{
			theEnemy.gameObject.AddComponent<EnemyGunner>();
			return Armed(theEnemy, theArmaments);
		}

		/// <summary>The enemy switches its armament on and off.</summary>
		static T Switcher<T>(T theEnemy, GameObject[] theArmaments) where T : EnemyMainController
		{
			theEnemy.gameObject.AddComponent<EnemyArmSwitcher>();
			return Armed(theEnemy, theArmaments);
		}

		/// <summary>Armament n of the store (n the enemy's id), held at the nose when it sits off centre.</summary>
		static T Armed<T>(T theEnemy, GameObject[] theArmaments) where T : EnemyMainController
		{
			int anId = theEnemy.GetEnemyId();
			GameObject anArmament = theArmaments != null && anId < theArmaments.Length ? theArmaments[anId] : null;
			theEnemy.itsArmament = anArmament;
			if (anArmament && anArmament.GetComponent<ArmamentAction>().GetOffsetMode())
				theEnemy.itsArmamentOffset = theEnemy.transform.Find("Hull").GetComponent<SphereCollider>().radius;
			return theEnemy;
		}

		/// <summary>A warhead whose blast deals thePower a particle; the carrier reports its bumps, so an
		/// unlocked fuse goes off on contact.</summary>
		static T Warhead<T>(T theEnemy, float thePower) where T : EnemyMainController
		{
			GameObject aWarhead = Engine.Prefab("Warhead");
			aWarhead.AddComponent<WarheadAction>();
			Blast(aWarhead, "FireEmitter1", 24, 20, thePower, thePower / 2);
			Blast(aWarhead, "FireEmitter2", 12, 8, thePower / 2, thePower);
			theEnemy.itsWarhead = aWarhead;
			return Impacted(theEnemy);
		}

		/// <summary>One ring of a warhead's blast: particles that hurt the player's side and the obstacles.</summary>
		static void Blast(GameObject theWarhead, string theName, int theCount, float theSpeed, float theRadiusPower, float theBlastPower)
		{
			ParticleEmitter aParticles = Emitter(theWarhead, theName, 0.6f, true);
			aParticles.minEmission = aParticles.maxEmission = theCount;
			aParticles.rndVelocity = new Vector3(theSpeed, theSpeed, 0);
			aParticles.GetComponent<WorldParticleCollider>().collidesWith = 1 << PlayerLayer | 1 << PlayerShieldLayer | 1 << ObstacleLayer;
			CompositeDamage aDamage = aParticles.gameObject.AddComponent<CompositeDamage>();
			aDamage.itsRadiusPower = theRadiusPower;
			aDamage.itsBlastPower = theBlastPower;
		}

		/// <summary>The enemy's LifeManager tells it of each bump (ImpactOccurred).</summary>
		static T Impacted<T>(T theEnemy) where T : EnemyMainController
		{
			theEnemy.GetComponent<LifeManager>().isImpactMessage = true;
			return theEnemy;
		}

		/// <summary>A child named theName with the Animation its controller plays.</summary>
		static T Animated<T>(T theEnemy, string theName) where T : EnemyMainController
		{
			Part(theName, theEnemy.gameObject).AddComponent<Animation>();
			return theEnemy;
		}

		/// <summary>The blip plane facing the camera (a Stealthcoat turns it round).</summary>
		static T Blip<T>(T theCraft) where T : Component
		{
			GameObject aBlip = Part("BlipPlane", theCraft.gameObject, new Vector3(0, 0, -1));
			aBlip.AddComponent<MeshRenderer>();
			aBlip.AddComponent<BlipPlaneMotor>();
			return theCraft;
		}

		/// <summary>The wreck collector: WreckCatcherE beside its hull, and the catcher a wreck hands itself to
		/// within 1.5 of its centre: a trigger at the front of the hull (which keeps a wreck 2.3 off its own).</summary>
		static T Collector<T>(T theEnemy) where T : EnemyMainController
		{
			theEnemy.gameObject.AddComponent<WreckCatcherE>();
			Part("WreckCatcher", theEnemy.gameObject, new Vector3(0, 1, 0)).AddComponent<SphereCollider>().isTrigger = true;
			return theEnemy;
		}

		/// <summary>A part docked to its parent ship: kinematic under it or, when hinged, swinging on a hinge the
		/// parent connects. Given a parent, it is placed there as the named child the parent looks up.</summary>
		static T Docked<T>(T thePart, bool isHinged = false, GameObject theParent = null, string theName = null, Vector3 thePosition = default(Vector3)) where T : EnemyMainController
		{
			thePart.gameObject.AddComponent<DockingController>();
			if (isHinged) Hinge(thePart.gameObject);
			else thePart.GetComponent<Rigidbody>().isKinematic = true;
			if (theParent) {
				thePart.name = theName;
				thePart.transform.parent = theParent.transform;
				thePart.transform.localPosition = thePosition;
			}
			return thePart;
		}

		/// <summary>A hinge about the plane's normal, sprung straight and limited to 30 degrees either way.</summary>
		static HingeJoint Hinge(GameObject theObject)
		{
			HingeJoint aHinge = theObject.AddComponent<HingeJoint>();
			aHinge.axis = Vector3.forward;
			aHinge.useSpring = true;
			aHinge.spring = new JointSpring { spring = 20, damper = 2 };
			aHinge.useLimits = true;
			aHinge.limits = new JointLimits { min = -30, max = 30 };
			return aHinge;
		}

		/// <summary>The colony core: a heat cannon hub that rings itself with eight docked gun rims.</summary>
		static EnemyMainController G12(GameObject[] theArmaments)
		{
			EnemyG12aController aCore = Switcher(Enemy<EnemyG12aController>(800, 3, 4.5f, 0, 0.5f, 1), theArmaments);
			aCore.itsRim = Docked(Gunner(Enemy<EnemyG12bController>(120, 2, 1.5f, 0, 0), theArmaments)).gameObject;
			return aCore;
		}

		/// <summary>The bomber carrier: six docked bombers with warheads, released near the player.</summary>
		static EnemyMainController M19(GameObject[] theArmaments)
		{
			EnemyM19aController aCarrier = Warhead(Switcher(Enemy<EnemyM19aController>(150, 2, 1.2f, 0, 1, 0.4f), theArmaments), 5);
			aCarrier.itsChild = Docked(Warhead(Enemy<EnemyM19bController>(20, 1, 0.5f, 12, 6), 2)).gameObject;
			return aCarrier;
		}

		/// <summary>The head carrier with its docked head, child EnemyM29b, launched at the player.</summary>
		static EnemyMainController M29(GameObject[] theArmaments)
		{
			EnemyM29aController aCarrier = Warhead(Enemy<EnemyM29aController>(80, 1.5f, 1.8f, 12, 2, 0.3f), 4);
			aCarrier.itsReleaseEffect = Effect("ReleaseEffect");
			Docked(Warhead(Switcher(Enemy<EnemyM29bController>(25, 1, 0.8f, 18, 3), theArmaments), 3), false, aCarrier.gameObject, "EnemyM29b", new Vector3(0, 2.6f, 0));
			return aCarrier;
		}

		/// <summary>The serpent: its head hangs five hinged gun segments and an unarmed tail on itself.</summary>
		static EnemyMainController X38(GameObject[] theArmaments)
		{
			EnemyX38aController aHead = Gunner(Enemy<EnemyX38aController>(300, 2, 3, 0, 1, 0.5f), theArmaments);
			aHead.itsBodyB = Docked(Gunner(Enemy<EnemyX38bController>(80, 1.5f, 2, 0, 0), theArmaments), true).gameObject;
			aHead.itsBodyC = Docked(Gunner(Enemy<EnemyX38bController>(60, 1.5f, 1.5f, 0, 0)), true).gameObject;
			aHead.itsBodyC.name = "EnemyX38cPrefab";
			return aHead;
		}

		/// <summary>The flower: five hinged petals, each child D47b (its inner hinge) with petals A (shown once
		/// loose) and B.</summary>
		static EnemyMainController D47(GameObject[] theArmaments)
		{
			EnemyD47aController aFlower = Enemy<EnemyD47aController>(120, 1.5f, 1, 10, 2, 0.4f);
			EnemyD47bController aPetal = Docked(Switcher(Enemy<EnemyD47bController>(30, 1, 0.8f, 16, 3), theArmaments), true);
			GameObject aDocker = Part("D47b", aPetal.gameObject);
			aDocker.AddComponent<Rigidbody>();
			Hinge(aDocker).connectedBody = aPetal.GetComponent<Rigidbody>();
			Part("D47PetalA", aDocker).AddComponent<MeshRenderer>().enabled = false;
			Part("D47PetalB", aDocker).AddComponent<MeshRenderer>();
			aFlower.itsPetal = aPetal.gameObject;
			return aFlower;
		}

		/// <summary>The boss: five docked turrets on its ring, X02 minions between them, and its way out.</summary>
		static EnemyMainController X66(GameObject[] theArmaments, GameObject theMinion)
		{
			EnemyX66aController aBoss = Impacted(Enemy<EnemyX66aController>(2000, 4, 16, 0, 0.3f, 1));
			aBoss.itsGun = Docked(Gunner(Enemy<EnemyX66bController>(150, 2, 2, 0, 0), theArmaments)).gameObject;
			aBoss.itsMinion = theMinion;
			aBoss.itsGoawayEffect = Effect("GoawayEffect");
			return aBoss;
		}

		/// <summary>The twin: docked gunners EnemyA67bL and EnemyA67bR at its sides; a bump ends it.</summary>
		static EnemyMainController A67(GameObject[] theArmaments)
		{
			EnemyA67aController aTwin = Impacted(Enemy<EnemyA67aController>(120, 1.5f, 1.5f, 14, 2.5f, 0.4f));
			Docked(Gunner(Enemy<EnemyA67bController>(50, 1, 1, 14, 3), theArmaments), false, aTwin.gameObject, "EnemyA67bL", new Vector3(-2.6f, 0, 0));
			Docked(Gunner(Enemy<EnemyA67bController>(50, 1, 1, 14, 3), theArmaments), false, aTwin.gameObject, "EnemyA67bR", new Vector3(2.6f, 0, 0));
			return aTwin;
		}

		/// <summary>The club wielder: four docked clubs that burn out once loose.</summary>
		static EnemyMainController X70(GameObject[] theArmaments)
		{
			EnemyX70aController aBody = Switcher(Enemy<EnemyX70aController>(250, 2, 3, 12, 2, 0.5f), theArmaments);
			aBody.itsClub = Docked(Enemy<EnemyX70bController>(80, 2, 1.5f, 0, 3)).gameObject;
			return aBody;
		}

		/// <summary>The gunship: two docked side guns that aim on their own.</summary>
		static EnemyMainController X74(GameObject[] theArmaments)
		{
			EnemyX74aController aShip = Gunner(Enemy<EnemyX74aController>(400, 2.5f, 2.5f, 10, 1.5f, 0.6f), theArmaments);
			aShip.itsGun = Docked(Gunner(Enemy<EnemyX74bController>(100, 2, 1.2f, 12, 2), theArmaments)).gameObject;
			return aShip;
		}

		/// <summary>An obstacle named after its controller: tag ObstacleBody on the obstacle layer, the craft
		/// turning at theTurn and never thrusting.</summary>
		static T Obstacle<T>(float theLife, float theArmour, float theSize, float theTurn) where T : MonoBehaviour
		{
			GameObject anObstacle = Craft(typeof(T).Name.Replace("Controller", "Prefab"), "ObstacleBody", ObstacleLayer, theLife, theArmour, theSize, 0, theTurn);
			return anObstacle.AddComponent<T>();
		}
	}
}
