// The armaments: fitted in slots as the lab fits them, selected with the number keys and fired with
// Fire on a sortie; the start items, the levels, and every one of the 58 on both sides.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ArmamentTests : BattleTest
	{
		/// <summary>
		/// Finds the armament as a direct child of the ship, under the name Unity gives an instance
		/// of its prefab. When no such child exists, Transform.Find gives null and the GetComponent
		/// call throws.
		/// </summary>
		static ArmamentAction Fitted(string theName) { return Ship.transform.Find(theName + "(Clone)").GetComponent<ArmamentAction>(); }

		/// <summary>The shield orbs hinged about a craft (their ShieldOrbs on a shield layer, round its centre).</summary>
		static GameObject[] Orbs(GameObject theCraft)
		{
			// The layer mask 1 << 12 | 1 << 14 is 4096 + 16384 = 20480, so only colliders on
			// layers 12 and 14 within 0.1 of the craft's centre count. Each collider named
			// ShieldOrb gives the root of its hierarchy, which for the armour orb is named
			// ArmourorbBody(Clone).
			return Physics.OverlapSphere(theCraft.transform.position, 0.1f, 1 << 12 | 1 << 14).Where(c => c.name == "ShieldOrb").Select(c => c.transform.root.gameObject).ToArray();
		}

		[Fact]
		public void FittedArmamentsAreListedWithTheirLevelsAndANumberKeySelectsOne()
		{
			// Only id 30 is raised, to level 2, and the rest stay at 0. So id 33 in slot 1 shows
			// as Fireball_0, id 30 in slot 2 as Firepellet_2, and id 9 in slot 9 as Deflector.
			Level(30, 2);
			// The first argument is the area (0, the Exercise Field), and the nine ids fill slots
			// 1 to 9 in order.
			Sortie(0, 33, 30, 61, 17, 84, 77, 63, 21, 9);
			Assert.Contains("1 : Fireball_0", Screen);
			Assert.Contains("2 : Firepellet_2", Screen);
			Assert.Contains("9 : Deflector", Screen);
			// Select2 moves the "> " marker from slot 0 to slot 2.
			Run("press Select2");
			Assert.Contains("> 2 : Firepellet_2", Screen);
		}

		[Fact]
		public void BeamsSpraysAndShellsHurtOrPullATargetInTheirReach()
		{
			// With these ids, slot 0 is Powerbeam (26) and slots 1 to 8 hold 66, 33, 30, 61, 17,
			// 84, 77 and 86. So aShots[i] names the armament in slot i, and slot 8 (id 86) is the
			// pull checked after the loop. Only id 17, Spherebuster, is at level 1.
			Level(17, 1);
			Sortie(0, 66, 33, 30, 61, 17, 84, 77, 86);
			// Slot by slot: where its target stands and how long Fire is held.
			var aShots = new[] {
				new { Name = "Powerbeam", At = new Vector3(0, 15, 0), Hold = 0.5f }, new { Name = "Longbeam", At = new Vector3(0, 45, 0), Hold = 0.5f },
				new { Name = "Fireball", At = new Vector3(0, 20, 0), Hold = 1f }, new { Name = "Firepellet", At = new Vector3(0, 20, 0), Hold = 1f },
				new { Name = "Whirlwave", At = new Vector3(15, 0, 0), Hold = 0.1f }, new { Name = "Spherebuster", At = new Vector3(0, 10, 0), Hold = 0.1f },
				new { Name = "Blackbomb", At = new Vector3(10.5f, 40, 0), Hold = 0.1f }, new { Name = "Maelstrom", At = new Vector3(0, -7, 0), Hold = 0.1f }
			};
			// Each pass places a fresh dummy, holds Fire for that slot's time and then waits 1.5
			// s. LifeOf gives 0 for a destroyed target, so a kill passes as well as a hit, and
			// each target is destroyed before the next slot fires.
			for (int i = 0; i < aShots.Length; i++) {
				GameObject aTarget = Dummy(aShots[i].At);
				Run("press Select" + i, "hold Fire", "wait " + aShots[i].Hold, "release Fire", "wait 1.5");
				Assert.True(LifeOf(aTarget) < 1, aShots[i].Name);
				Object.Destroy(aTarget);
			}
			// Id 86 held for 1 s must draw the dummy from y 20 to below 17 while its life rate
			// stays at 1, that is, pull it without damage.
			GameObject aPulled = Dummy(new Vector3(0, 20, 0));
			Run("press Select8", "hold Fire", "wait 1");
			Assert.True(aPulled.transform.position.y < 17);
			Assert.Equal(1, LifeOf(aPulled));
		}

		[Fact]
		public void ShieldOrbsTakeTheHitsMeantForTheShipAndTheDeflectorPushesAside()
		{
			// Shieldorb (63) is at level 1 in slot 1, Armourorb (21) at level 5 in slot 2, and the
			// Deflector (9) sits in slot 3.
			Level(63, 1);
			Level(21, 5);
			Sortie(0, 63, 21, 9);
			// One Fire press switches the orb on and it stays on; GetStatus reports that toggle.
			Run("press Select1", "press Fire");
			Assert.True(Fitted("Shieldorb").GetStatus());
			// Facing 180 degrees turns the dummy's nose to -y, at the ship 12 below it, and it
			// fires Powerbeam (26) at once. The ship must keep a life rate of 1 while the orb
			// loses more than a tenth.
			GameObject aGunner = Dummy(new Vector3(0, 12, 0), 1000, 180, 26);
			Run("wait 1");
			Assert.Equal(1, Life.GetLifeRate());
			Assert.True(LifeOf(Orbs(Ship).Single()) < 0.9f);
			Object.Destroy(aGunner);
			// Fire with slot 1 still selected switches the shield orb off, so the single orb found
			// next is the armour orb of slot 2.
			Run("press Fire", "press Select2", "press Fire");
			Assert.Equal("ArmourorbBody(Clone)", Orbs(Ship).Single().name);
			aGunner = Dummy(new Vector3(0, 12, 0), 1000, 180, 26);
			Run("wait 1");
			Assert.Equal(1, Life.GetLifeRate());
			Assert.True(LifeOf(Orbs(Ship).Single()) < 0.95f);
			// A dummy 4 behind the ship must be pushed by the Deflector more than 0.5 off the x
			// axis within 0.5 s.
			GameObject aPushed = Dummy(new Vector3(0, -4, 0));
			Run("press Select3", "press Fire", "wait 0.5");
			Assert.True(0.5f < Mathf.Abs(aPushed.transform.position.x));
			Object.Destroy(aGunner);
			// A monument of the field (life 500, armour 2) rammed takes the thorn (5 x level 5, halved) on top of the bump.
			GameObject aRammed = (GameObject)Object.Instantiate(Field.itsObstacles[4], new Vector3(0, 14, 0), Quaternion.identity);
			// After 0.5 s the ship thrusts 1.5 s straight at the monument 14 ahead, which must
			// lose more than 3 percent of its life.
			Run("wait 0.5", "axis Thrust 1", "wait 1.5");
			Assert.True(LifeOf(aRammed) < 0.97f);
		}

		[Fact]
		public void TogglesHideTheShipRaiseItsLuckRepairItAndAnchorIt()
		{
			// Id 7 (slot 2) is at level 2 and id 46 (slot 3) at level 3, while id 15 in slot 1 and
			// Anchor (55) in slot 4 stay at level 0.
			Level(7, 2);
			Level(46, 3);
			Sortie(0, 15, 7, 46, 55);
			EnemySentry aSentry = Dummy(new Vector3(0, 20, 0)).GetComponent<EnemySentry>();
			// Id 15 hides the ship, so the sentry reports 10000, its distance while the ship is
			// stealthy. A second Fire 0.1 s later shows the ship again at under 30.
			Run("press Select1", "press Fire");
			Assert.Equal(10000, aSentry.GetDistance());
			Run("wait 0.1", "press Fire");
			Assert.True(aSentry.GetDistance() < 30);
			Run("press Select2", "press Fire", "wait 1.5");
			Assert.True(2 <= Ship.GetComponent<LuckManagerP>().RefLuckLevel());
			// A hit of 50.2 leaves the ship at about 0.51 after one second of its own repair, as
			// the battle field's life test finds. A rate above 0.53 after Quickrepair (46) at
			// level 3 therefore shows the extra repair.
			Hull.HitRadius(new Vector3(0, 50.2f, 0), 0, false);
			Run("press Select3", "press Fire", "wait 1");
			Assert.True(0.53f < Life.GetLifeRate());
			// The anchor must hold the ship under a speed of 5, even with thrust held for a
			// second.
			Run("press Select4", "press Fire", "axis Thrust 1", "wait 1");
			Assert.True(Fitted("Anchor").GetStatus());
			Assert.True(Ship.rigidbody.velocity.magnitude < 5);
		}

		[Fact]
		public void StartItemsInTheHiddenSlotsFireOnceAtEntry()
		{
			// The unlocked entries 0 to 3 are 26, 63, 7 and 46, padded to 100 with zeros. Slot
			// table entry i fills slot i + 1 with the unlocked entry of that number, and 0 leaves
			// the slot empty. So slots 1 to 9 are empty, and the hidden slots 10, 11 and 12 get 63
			// (Shieldorb), 7 (Luckyshift) and 46 (Quickrepair).
			UserPrefsManager.SetIntTable("01A00", new[] { 26, 63, 7, 46 }.Concat(new int[96]).ToArray());
			UserPrefsManager.SetIntTable("01B00", new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 2, 3 });
			Sortie(0);
			// All three fire at entry without Fire being pressed and are logged slot 12 first,
			// while slot 10 does not appear among the number keys.
			Assert.Contains("Ready\nStart Quickrepair_0\nStart Luckyshift_0\nStart Shieldorb_0", Screen);
			Assert.Equal("ShieldorbBody(Clone)", Orbs(Ship).Single().name);
			Assert.True(Fitted("Luckyshift").GetStatus() && Fitted("Quickrepair").GetStatus());
			Assert.DoesNotContain("10 :", Screen);
		}

		[Fact]
		public void TheLevelSetsThePowerAndWrecksEarnedRaiseIt()
		{
			Sortie(0);
			ArmamentStoreManager aStore = ((GameObject)Object.Instantiate(Ship.GetComponent<ArmamentManager>().itsArmamentStore)).GetComponent<ArmamentStoreManager>();
			Run("wait 0.02");
			// The store counts 2 wrecks of id 26 when asked with 0 and none when asked with 15.
			// After it starts, the table of id 26 reads {2, 15, 2}, where Level writes {level, 0,
			// level}. Once that is saved, the next sortie lists Powerbeam_2.
			Assert.Equal(0, aStore.CountWrecks(26, 15));
			Assert.Equal(2, aStore.CountWrecks(26, 0));
			Assert.Equal(new[] { 2, 15, 2 }, UserPrefsManager.GetIntTable("04A26"));
			UserPrefsManager.SaveEntries();
			Sortie(0);
			Assert.Contains("0 : Powerbeam_2", Screen);
			// A dummy of life 100 under Powerbeam at level 2 for 0.5 s must keep 77 to 83 percent,
			// that is, lose about 17 to 23 life.
			GameObject aTarget = Dummy(new Vector3(0, 15, 0), 100);
			Run("hold Fire", "wait 0.5");
			Assert.InRange(LifeOf(aTarget), 0.77f, 0.83f);
		}

		[Fact]
		public void TheHotflailsHeadBurstsOnceWhenItMeetsTwoCraftAtOnce()
		{
			// Hotflail (10) goes in slot 1 at level 1, with dummies placed symmetrically at x 4
			// and x -4, 2 ahead of the ship.
			Level(10, 1);
			Sortie(0, 10);
			Dummy(new Vector3(4, 2, 0));
			Dummy(new Vector3(-4, 2, 0));
			Run("press Select1", "press Fire", "wait 0.2");
			// After 0.2 s the head's burst emitter must hold 40 particles, the count this test
			// takes for a single burst.
			Assert.Equal(40, Fitted("Hotflail").transform.Find("Pivot/Turret/ExpEmitter").particleEmitter.particleCount);
		}

		[Fact]
		public void EveryArmamentStartsFiresStopsAndClosesOnEitherSide()
		{
			Level(21, 1);
			Level(63, 1);
			Sortie(1);
			Dummy(new Vector3(0, 20, 0));
			// Turned -90 degrees about z, the enemy's nose points along +x, away from the ship at
			// the origin. The dummy 20 ahead of the ship is a target for the ship's armaments.
			GameObject anEnemy = Dummy(new Vector3(80, 0, 0), 1000, -90);
			var aFitted = new List<ArmamentAction>();
			// Null store entries fail Unity's object truth test and are skipped. Each of the 58
			// armaments goes once on the ship and once on the enemy: 58 x 2 = 116.
			foreach (GameObject anArmament in Store.Where(a => a)) {
				aFitted.Add(Fit(anArmament, Ship));
				aFitted.Add(Fit(anArmament, anEnemy));
			}
			Assert.Equal(116, aFitted.Count);
			Run("wait 0.1");
			// Triggers are held 0.3 s and then released. A negative w in the action range marks a
			// toggle, which must still be on after the release.
			foreach (ArmamentAction anAction in aFitted) anAction.SetTrigger(true);
			Run("wait 0.3");
			foreach (ArmamentAction anAction in aFitted) anAction.SetTrigger(false);
			Run("wait 0.1");
			List<ArmamentAction> aToggles = aFitted.FindAll(a => a.GetActionRange().w < 0);
			Assert.All(aToggles, a => Assert.True(a.GetStatus(), a.name));
			// The enemy is sent LeaveForHome and the ship breaks for home. 0.3 s later no toggle
			// may be on and no orb may be left about either craft.
			anEnemy.BroadcastMessage("LeaveForHome", SendMessageOptions.DontRequireReceiver);
			Run("press Break", "wait 0.3");
			Assert.DoesNotContain(aToggles, a => a.GetStatus());
			Assert.Empty(Orbs(Ship).Concat(Orbs(anEnemy)));
		}
	}
}
