// The enemies and obstacles on the battle field, driven as the start drives them (a sortie from the
// home base, the keys), and the rules they rest on: the sentry's bearings, the navigator's modes, the
// gunner's range and the wreck release.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class EnemyTests : BattleTest
	{
		/// <summary>From the home base: walks into the A26 chamber, chooses the area by its key and sorties.</summary>
		void SortieFromHome(int theArea)
		{
			// After 2.5 s the ship thrusts until it reaches 1.5 along z, giving up after 200 steps
			// of 0.02 s (4 s). It then stops, picks the area with that number key, fires to sortie
			// and waits 9 s in all.
			Run("wait 2.5", "axis Thrust 1");
			for (int i = 0; i < 200 && GameObject.Find("Player").transform.position.z < 1.5f; i++) Run("wait 0.02");
			Run("axis Thrust 0", "wait 0.6", "press Select" + theArea, "press Fire", "wait 5", "wait 4");
		}


		/// <summary>How many enemies, obstacles and wrecks of that name are on the field.</summary>
		static int Count(string theName)
		{
			// Names are matched exactly, so callers pass the (Clone) suffix that Unity adds to
			// instances.
			return new[] { "EnemyBody", "ObstacleBody", "WreckBody" }.Sum(t => GameObject.FindGameObjectsWithTag(t).Count(o => o.name == theName));
		}

		/// <summary>Deploys enemy theId at (theX, theY) at once, roaming theRange about that point, as a field
		/// does, and returns it once it is on the field.</summary>
		static GameObject Deploy(int theId, float theX, float theY, float theRange = 50)
		{
			// x and y of the third argument give the point to roam about, and z gives the roaming
			// range.
			Field.DeployEnemy(theId, new Vector2(theX, theY), new Vector3(theX, theY, theRange), -0.01f);
			Engine.Run(0.25f);
			// Found by the prefab's name, GameObject.Find gives the first match, or null if none
			// has appeared within the 0.25 s just run.
			return GameObject.Find(Field.itsEnemies[theId].name + "(Clone)");
		}

		[Fact]
		public void TheChosenAreaPlacesItsEnemiesAndObstaclesAsTheShipComesNear()
		{
			// Area 0 places 18 targets and 16 target obstacles at once, and its spectre only 14 s
			// later, at (0, 1000, 0). Area 4 has none of these: it has one E63 and four A58 at
			// first, and A01 only once the ship has thrust 6 s into the field.
			Start("HomeBase");
			SortieFromHome(0);
			Assert.Contains("Exercise Field", Screen);
			Assert.Equal(18, Count("EnemyT00Prefab(Clone)"));
			Assert.Equal(16, Count("ObstacleTargetPrefab(Clone)"));
			Assert.Equal(0, Count("ObstacleSpectrePrefab(Clone)"));
			Run("wait 14");
			Assert.Equal(new Vector3(0, 1000, 0), GameObject.Find("ObstacleSpectrePrefab(Clone)").transform.position);

			Run("press Break", "wait 5");
			SortieFromHome(4);
			Run("wait 3");
			Assert.Contains("Rushers Front", Screen);
			Assert.Equal(0, Count("EnemyT00Prefab(Clone)") + Count("ObstacleTargetPrefab(Clone)"));
			Assert.Equal(1, Count("EnemyE63Prefab(Clone)"));
			Assert.Equal(4, Count("EnemyA58Prefab(Clone)"));
			Assert.Equal(0, Count("EnemyA01Prefab(Clone)"));
			Run("axis Thrust 1", "wait 6");
			Assert.NotEqual(0, Count("EnemyA01Prefab(Clone)"));
		}

		[Fact]
		public void AnEnemyTurnsToTheShipClosesToItsModesRangeAndItsShotsHurt()
		{
			Sortie(0);
			// Enemy 26 starts 15 to the right and 25 ahead, sqrt(15² + 25²) ≈ 29.2 away. It must
			// bear over 90 degrees off the ship at first and within 10 after 1.5 s. 3 s later it
			// must hold 10 to 14 away with its first armament on.
			GameObject anEnemy = Deploy(26, 15, 25);
			EnemySentry aSentry = anEnemy.GetComponent<EnemySentry>();
			Assert.True(90 < Mathf.Abs(aSentry.GetAngle()));
			Run("wait 1.5");
			Assert.True(Mathf.Abs(aSentry.GetAngle()) < 10);
			Run("wait 3");
			Assert.InRange(aSentry.GetDistance(), 10, 14);
			Assert.True(anEnemy.GetComponentsInChildren<ArmamentAction>()[0].GetStatus());
			Assert.True(LifeOf(Ship) < 0.8f);
		}

		[Fact]
		public void TheShipsFireDestroysAnEnemyWhichExplodesAndLeavesAWreckToPickUp()
		{
			Sortie(0);
			// The wreck rate is set on the prefab itself, so it carries over to enemy 1 deployed
			// from it in this test.
			Field.itsEnemies[1].GetComponent<EnemyMainController>().itsWreckReleaseRate = 1;
			GameObject anEnemy = Deploy(1, 0, 20);
			Run("hold Fire", "wait 1");
			Assert.True(LifeOf(anEnemy) < 0.8f);
			Run("wait 2");
			Assert.False(anEnemy);
			Assert.True(GameObject.Find("ExplosionS(Clone)"));
			Assert.Equal(1, Count("EnemyWreck(Clone)"));
			// Thrusting 2 s onto the wreck puts it in catcher slot 0 with the enemy's id, 1.
			Run("release Fire", "axis Thrust 1", "wait 2");
			Assert.Equal(0, Count("EnemyWreck(Clone)"));
			Assert.Equal(1, Ship.GetComponent<WreckCatcherP>().GetWreckId(0));
			// The ship stops short; a wreck collector turns onto a wreck beside it and takes it into the catcher at its nose.
			Run("axis Thrust 0");
			// Collector 94 goes to (0, 100) with a wreck of id 94 at (3, 100). Up to 80 steps of
			// 0.1 s (8 s) pass while the wreck still exists.
			GameObject aCollector = Deploy(94, 0, 100);
			GameObject aWreck = (GameObject)Object.Instantiate(Ship.GetComponent<WreckCatcherP>().itsWreck, new Vector3(3, 100, 0), Quaternion.identity);
			aWreck.GetComponent<EnemyWreckController>().SetWreckId(94);
			for (int i = 0; i < 80 && aWreck; i++) Run("wait 0.1");
			Assert.True(GameObject.Find("WreckRetrieve(Clone)"));
			// With no wreck left it chases the ship, which has stopped.
			float aDistance = Vector2.Distance(aCollector.transform.position, Ship.transform.position);
			Run("wait 3");
			Assert.True(Vector2.Distance(aCollector.transform.position, Ship.transform.position) < aDistance - 10);
		}

		[Fact]
		public void DockedPartsLaunchOrBurnOutAsTheirCodeSaysAndACriticalSelfDestructerGoesOffOnContact()
		{
			Sortie(0);
			// Gunship 74, destroyed 0.5 s after deployment, must release its two X74b guns as free
			// craft, each below 0.3 of its life.
			GameObject aGunship = Deploy(74, 60, 0);
			Run("wait 0.5");
			aGunship.GetComponent<LifeManager>().SelfDestroy();
			Run("wait 1");
			GameObject[] aGuns = GameObject.FindGameObjectsWithTag("EnemyBody").Where(o => o.name == "EnemyX74bPrefab(Clone)").ToArray();
			Assert.Equal(2, aGuns.Length);
			Assert.All(aGuns, g => Assert.True(!g.transform.parent && LifeOf(g) < 0.3f));
			// Carrier 19 deploys with six M19b bombers as children. After the ship moves 1 s and
			// stops, every bomber must be undocked. 2.5 s later fewer than six may be left, since
			// destroyed ones count as false, and the ship must be below 0.9.
			GameObject aCarrier = Deploy(19, 0, 40);
			GameObject[] aBombers = GameObject.FindGameObjectsWithTag("EnemyBody").Where(o => o.name == "EnemyM19bPrefab(Clone)").ToArray();
			Assert.Equal(6, aBombers.Count(b => b.transform.parent == aCarrier.transform));
			Run("axis Thrust 1", "wait 1", "axis Thrust 0", "wait 0.5");
			Assert.All(aBombers, b => Assert.Null(b.transform.parent));
			Run("wait 2.5");
			Assert.True(aBombers.Count(b => b) < 6);
			Assert.True(LifeOf(Ship) < 0.9f);

			Sortie(0);
			GameObject aBomb = Deploy(99, 0, 20);
			// In the battle field tests, a y of 10.2 in this argument cost the ship a tenth of its
			// life. A hit of 3300 must still leave the craft standing 0.1 s later; it must then go
			// off within 300 steps of 0.02 s (6 s) and leave its warhead with no parent.
			aBomb.transform.Find("Hull").GetComponent<DamageDetector>().HitRadius(new Vector3(0, 3300, 0), 0, false);
			Run("wait 0.1");
			Assert.True(aBomb);
			for (int i = 0; i < 300 && aBomb; i++) Run("wait 0.02");
			Assert.False(aBomb);
			Assert.Null(GameObject.Find("Warhead(Clone)").transform.parent);
		}

		[Fact]
		public void TurretsRestFacingOutAndAnArmamentSwitchedOnForARangedPhaseGoesOffWhenTheShipIsLost()
		{
			Sortie(0);
			// Ring 66 goes to (0, 250). After 3 s each turret's up must lie within 5 degrees of
			// the line from the ring's centre out through that turret.
			GameObject aRing = Deploy(66, 0, 250);
			Run("wait 3");
			Assert.All(aRing.GetComponentsInChildren<EnemyX66bController>(), g => Assert.True(Vector2.Angle(g.transform.up, g.transform.position - aRing.transform.position) < 5));

			// Slot 1 gets id 15, the stealth toggle. Vortex enemy 77 deploys 15 ahead, and its
			// armament is awaited for up to 6 s.
			Sortie(0, 15);
			ArmamentAction aVortex = Deploy(77, 0, 15).GetComponentsInChildren<ArmamentAction>()[0];
			for (int i = 0; i < 300 && !aVortex.GetStatus(); i++) Run("wait 0.02");
			Assert.True(aVortex.GetStatus());
			// The ship goes stealthy, so it is out of range; the vortex launched is busy for 10 s and no other follows.
			Run("press Select1", "press Fire", "wait 11");
			// The status is read before the next Fire, which switches stealth off again.
			bool isBusy = aVortex.GetStatus();
			Run("press Fire");
			Assert.False(isBusy);
		}

		[Fact]
		public void EveryEnemyAndObstacleDeploysRunsAndDies()
		{
			Sortie(0);
			// These are the ids from 0 to 99 that have a prefab in the enemy table.
			int[] anIds = Enumerable.Range(0, 100).Where(i => Field.itsEnemies[i]).ToArray();
			for (int i = 0; i < anIds.Length; i++) {
				// Enemies are placed round the ship 6 degrees apart, at radius 70, 100 or 130
				// chosen by i % 3, all roaming 200 about the origin. For i = 15 the angle is 90
				// degrees and the point is (70, 0).
				float anAngle = i * 6 * Mathf.Deg2Rad;
				Field.DeployEnemy(anIds[i], new Vector2(Mathf.Sin(anAngle), Mathf.Cos(anAngle)) * (70 + i % 3 * 30), new Vector3(0, 0, 200), -0.01f);
			}
			// Obstacle 0 sits straight ahead at (0, 20) under the ship's fire and must be gone.
			// Obstacles 1 to 4 stand behind at x -40, -20, 0 and 20, y -40, and 1, 3 and 4 must
			// remain.
			Field.DeployObstacle(0, new Vector2(0, 20), -0.01f);
			for (int i = 1; i < 5; i++) Field.DeployObstacle(i, new Vector2(i * 20 - 60, -40), -0.01f);
			Run("hold Fire", "wait 3", "release Fire");
			Assert.All(anIds, i => Assert.True(GameObject.Find(Field.itsEnemies[i].name + "(Clone)"), Field.itsEnemies[i].name));
			Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("ObstacleBody"), o => o.transform.position.y == 20);
			Assert.Equal(3, new[] { 1, 3, 4 }.Count(i => GameObject.Find(Field.itsObstacles[i].name + "(Clone)")));
			Assert.True(GameObject.Find("ObstacleMonumentPrefab(Clone)/BlipPlane/SubLight").light.enabled);

			// Destroying the rock must scatter stones within 0.2 s.
			GameObject.Find("ObstacleRockPrefab(Clone)").GetComponent<LifeManager>().SelfDestroy();
			Run("wait 0.2");
			Assert.NotEqual(0, Count("StonePrefab(Clone)"));
			// Every free craft with a LifeManager is destroyed, and docked parts, which have a
			// parent, are skipped. After 2 s no enemy of any id may remain, and exactly one
			// spectre must be on the field.
			foreach (GameObject aCraft in new[] { "EnemyBody", "ObstacleBody" }.SelectMany(t => GameObject.FindGameObjectsWithTag(t)))
				if (!aCraft.transform.parent && aCraft.GetComponent<LifeManager>()) aCraft.GetComponent<LifeManager>().SelfDestroy();
			Run("wait 2");
			Assert.All(anIds, i => Assert.Equal(0, Count(Field.itsEnemies[i].name + "(Clone)")));
			Assert.Equal(1, Count("ObstacleSpectrePrefab(Clone)"));
		}

		[Fact]
		public void TheSentryGivesTheShipsBearingDistanceAndClosingSpeedButNothingUnderStealth()
		{
			Sortie(0);
			// Enemy 15 at (10, 10) is 10 x sqrt 2 ≈ 14.14 from the ship, checked to one decimal.
			// It must bear -135 degrees and close at 0 while both stand still; 0.3 s of thrust
			// must then raise the closing speed above 2.
			EnemySentry aSentry = Deploy(15, 10, 10).GetComponent<EnemySentry>();
			Assert.Equal(-135, aSentry.GetAngle(), 0);
			Assert.Equal(14.14f, aSentry.GetDistance(), 1);
			Assert.Equal(0, aSentry.GetSpeed());
			Run("axis Thrust 1", "wait 0.3");
			Assert.True(2 < aSentry.GetSpeed());
			// Stealth is a static setting read by every sentry. The values are taken under it, and
			// it is switched off before any assert, so a failing assert does not end the test with
			// stealth still on.
			EnemySentry.SetStealthPlayer(true);
			Run("wait 0.1");
			float aHidden = aSentry.GetDistance(), aCamera = aSentry.GetCameraDistance();
			EnemySentry.SetStealthPlayer(false);
			Run("wait 0.1");
			// While hidden, the distance reads 10000, but the camera distance stays the true one,
			// under 20.
			Assert.Equal(10000, aHidden);
			Assert.True(aCamera < 20);
			Assert.True(aSentry.GetDistance() < 20);
		}

		[Fact]
		public void ANavigatorProwlsItsAreaWhileTheShipIsFarAndACriticalCraftEscapes()
		{
			Sortie(0);
			// Target 0 roams 10 about (150, 0), far from the ship, and fighter 26 starts 25 ahead.
			GameObject aTarget = Deploy(0, 150, 0, 10);
			GameObject aFighter = Deploy(26, 0, 25);
			Run("wait 3");
			Assert.True(aTarget.GetComponent<EnemyNavigator>().GetProwlError() < 3);
			Assert.True(aFighter.GetComponent<EnemySentry>().GetDistance() < 15);
			// A hit of 90 on the fighter's hull must make it pull back beyond 20 within 2 s, while
			// the target goes on prowling.
			aFighter.transform.Find("Hull").GetComponent<DamageDetector>().HitRadius(new Vector3(90, 0, 0), 0, false);
			Run("wait 2");
			Assert.True(20 < aFighter.GetComponent<EnemySentry>().GetDistance());
			Assert.True(aTarget.GetComponent<EnemyNavigator>().GetProwlError() < 3);
		}

		/// <summary>Aims the enemy's gunner every frame, as a controller does, at the bearing and distance set.</summary>
		class Aim : MonoBehaviour
		{
			/// <summary>
			/// The test sets these, and Update passes them to the gunner every frame with 0 as the
			/// third argument.
			/// </summary>
			public float itsAngle, itsDistance;
			void Update() { GetComponent<EnemyGunner>().FireDirection(itsAngle, itsDistance, 0); }
		}

		[Fact]
		public void TheGunnerHoldsTheTriggerOnlyWithinTheArmamentsRangeAndAngleAndWhileAimedAt()
		{
			Sortie(0);
			GameObject anEnemy = Deploy(26, 0, 60);
			// The A26 controller is switched off so that only Aim drives the gunner.
			anEnemy.GetComponent<EnemyA26Controller>().enabled = false;
			Aim anAim = anEnemy.AddComponent<Aim>();
			ArmamentAction aBeam = anEnemy.GetComponentsInChildren<ArmamentAction>()[0];
			// At distance 31 the beam stays off and at 29 it fires; at 29, a bearing of -4.9 fires
			// and 5.1 does not. So the limits lie between 29 and 31 and between 4.9 and 5.1
			// degrees. With Aim disabled the trigger must drop within a 0.02 s step.
			anAim.itsDistance = 31;
			Run("wait 0.1");
			Assert.False(aBeam.GetStatus());
			anAim.itsDistance = 29;
			anAim.itsAngle = -4.9f;
			Run("wait 0.02");
			Assert.True(aBeam.GetStatus());
			anAim.itsAngle = 5.1f;
			Run("wait 0.02");
			Assert.False(aBeam.GetStatus());
			anAim.itsAngle = 0;
			Run("wait 0.02");
			Assert.True(aBeam.GetStatus());
			anAim.enabled = false;
			Run("wait 0.02");
			Assert.False(aBeam.GetStatus());
		}

		[Fact]
		public void OnlyDeployedEnemiesLeaveWrecksAtTheirRateAndTheCoresWreckCarriesItsId()
		{
			Sortie(0);
			// Core 12 deploys with its G12b rim parts. Destroying a field-placed target and every
			// rim must leave no wreck, while destroying the core leaves one. Thrusting 4 s forward
			// then catches that wreck into slot 0 with id 12.
			GameObject aCore = Deploy(12, 0, 45);
			GameObject.Find("EnemyT00Prefab(Clone)").GetComponent<LifeManager>().SelfDestroy();
			foreach (GameObject aRim in GameObject.FindGameObjectsWithTag("EnemyBody").Where(o => o.name == "EnemyG12bPrefab(Clone)"))
				aRim.GetComponent<LifeManager>().SelfDestroy();
			Run("wait 1");
			Assert.Equal(0, Count("EnemyWreck(Clone)"));
			aCore.GetComponent<LifeManager>().SelfDestroy();
			Run("wait 1");
			Assert.Equal(1, Count("EnemyWreck(Clone)"));
			Run("axis Thrust 1", "wait 4");
			Assert.Equal(12, Ship.GetComponent<WreckCatcherP>().GetWreckId(0));
		}
	}
}
