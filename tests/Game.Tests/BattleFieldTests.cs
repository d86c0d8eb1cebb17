// The battle field, driven as the start drives it (a sortie from the home base, then the keys),
// and the rules they rest on: damage and defence, life phases, wreck slots, the store and the slot table.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>A sortie: the save as the home base leaves it, the battle field started, and the things a
	/// test puts on the field.</summary>
	public abstract class BattleTest : GameTest
	{
		/// <summary>Sorties into theArea with the armament ids theFitted in slots 1 on (as the lab fits them)
		/// and waits until the ship is ready.</summary>
		protected void Sortie(int theArea = 1, params int[] theFitted)
		{
			if (0 < theFitted.Length) {
				int[] anUnlocked = new int[100];
				anUnlocked[0] = 26;
				theFitted.CopyTo(anUnlocked, 1);
				UserPrefsManager.SetIntTable("01A00", anUnlocked);
				UserPrefsManager.SetIntTable("01B00", Enumerable.Range(1, theFitted.Length).ToArray());
			}
			SortieManager.itsRecentBattleArea = theArea;
			UserPrefsManager.SetIntTable("00A01", new[] { 0, 0, theArea });
			UserPrefsManager.SetStringEntry("00C00", "2");
			UserPrefsManager.SaveEntries();
			Start("BattleField");
			Run("wait 4");
		}

		/// <summary>The level an armament is used at, as the lab leaves it.</summary>
		protected static void Level(int theId, int theLevel)
		{
			UserPrefsManager.SetIntTable("04A" + theId.ToString("D2"), new[] { theLevel, 0, theLevel });
		}

		protected static GameObject Ship { get { return GameObject.Find("Player"); } }
		protected static EnemyFieldManager Field { get { return GameObject.Find("EnemyFieldManager").GetComponent<EnemyFieldManager>(); } }
		protected static LifeManager Life { get { return Ship.GetComponent<LifeManager>(); } }
		protected static DamageDetector Hull { get { return Ship.transform.Find("Hull").GetComponent<DamageDetector>(); } }
		protected static GameObject[] Store {
			get { return Ship.GetComponent<ArmamentManager>().itsArmamentStore.GetComponent<ArmamentStoreManager>().itsArmaments; }
		}

		/// <summary>An enemy-side craft at thePosition facing theAngle degrees (0 is +y): radius 1 (a hull on a
		/// rigidbody held to the craft, as the scenes' hulls), no armour, theLife, a blip; it watches the ship,
		/// and fires armament theArmamentId of the store when given one.</summary>
		protected static GameObject Dummy(Vector3 thePosition, float theLife = 1000, float theAngle = 0, int theArmamentId = 0)
		{
			GameObject aPrefab = Engine.Prefab("Dummy");
			aPrefab.tag = "EnemyBody";
			aPrefab.layer = 13;
			aPrefab.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			ThrustMotor aMotor = aPrefab.AddComponent<ThrustMotor>();
			aMotor.itsBody = aPrefab;
			aMotor.itsExternalForceRate = 1;
			LifeManager aLife = aPrefab.AddComponent<LifeManager>();
			aLife.itsMaxLife = theLife;
			aLife.itsCriticalRate = 0.3f;
			aPrefab.AddComponent<EnemySentry>();
			GameObject aHull = new GameObject("Hull");
			aHull.transform.parent = aPrefab.transform;
			aHull.layer = 13;
			aHull.AddComponent<SphereCollider>().radius = 1;
			aHull.AddComponent<Rigidbody>();
			aHull.AddComponent<FixedJoint>().connectedBody = aPrefab.rigidbody;
			DamageDetector aDetector = aHull.AddComponent<DamageDetector>();
			aDetector.isMainBody = true;
			aDetector.itsImpactDefenceA = aDetector.itsBlastDefenceA = aDetector.itsRadiusDefenceA = 1;
			GameObject aBlip = new GameObject("BlipPlane");
			aBlip.transform.parent = aPrefab.transform;
			aBlip.AddComponent<MeshRenderer>();
			aBlip.AddComponent<BlipPlaneMotor>();
			GameObject aDummy = (GameObject)Object.Instantiate(aPrefab, thePosition, Quaternion.Euler(0, 0, theAngle));
			aDummy.GetComponent<EnemySentry>().SetTarget(Ship);
			if (0 < theArmamentId) {
				ArmamentAction aGun = Fit(Store[theArmamentId], aDummy);
				Engine.Frame();
				aGun.SetTrigger(true);
			}
			return aDummy;
		}

		/// <summary>Puts an armament on a craft as ArmamentManager does: at its nose when it sits off centre,
		/// on the craft's layer.</summary>
		protected static ArmamentAction Fit(GameObject theArmament, GameObject theCraft)
		{
			Transform aCraft = theCraft.transform;
			bool isOffset = theArmament.GetComponent<ArmamentAction>().GetOffsetMode();
			GameObject anItem = (GameObject)Object.Instantiate(theArmament, aCraft.position + (isOffset ? aCraft.up * 2.2f : Vector3.zero), aCraft.rotation);
			anItem.transform.parent = aCraft;
			ArmamentAction anAction = anItem.GetComponent<ArmamentAction>();
			anAction.SetLayer(theCraft.layer);
			return anAction;
		}

		protected static float LifeOf(GameObject theCraft) { return theCraft ? theCraft.GetComponent<LifeManager>().GetLifeRate() : 0; }

		/// <summary>The life rate the monitor shows.</summary>
		protected static float MonitorLife { get { return float.Parse(Regex.Match(Screen, @"^(\d\.\d\d)$", RegexOptions.Multiline).Value); } }
	}

	public class BattleFieldTests : BattleTest
	{
		[Fact]
		public void EntryOpensTheConsoleBringsTheShipInAndListsPowerbeam()
		{
			SortieManager.itsRecentBattleArea = 0;
			PlayerSettingManager.isMeddlerMode = true;
			Start("BattleField");
			Run("wait 1");
			Assert.Equal(100, Ship.transform.position.z);
			Assert.DoesNotContain("Ready", Screen);
			Run("wait 3");
			Assert.Equal(0, Ship.transform.position.z);
			Assert.Contains("Exercise Field", Screen);
			Assert.Contains("Ready", Screen);
			Assert.Contains("> 0 : Powerbeam_1", Screen);
			Assert.Contains("左右の矢印キーで旋回します。", Screen);
			Run("wait 10");
			Assert.DoesNotContain("左右の矢印キーで旋回します。", Screen);
			Assert.Equal(2, UserPrefsManager.GetIntEntry("Scene", 0));
		}

		[Fact]
		public void ThrustMovesAndTurnTurnsTheShipOnTheMonitor()
		{
			Sortie();
			Assert.Contains("0 , 0（0）", Screen);
			Run("axis Thrust 1", "wait 2");
			Match aStraight = Regex.Match(Screen, @"(-?\d+) , (-?\d+)（");
			Assert.Equal("0", aStraight.Groups[1].Value);
			Assert.True(100 < int.Parse(aStraight.Groups[2].Value));
			Run("axis Turn 1", "wait 1");
			Assert.True(30 < Vector3.Angle(Ship.transform.up, Vector3.up));
			Assert.True(0 < int.Parse(Regex.Match(Screen, @"(-?\d+) , (-?\d+)（").Groups[1].Value));
			// A motor with no max speed set has no speed limit, and its thrust still moves the craft.
			ThrustMotor aMotor = Dummy(new Vector3(-50, 0, 0)).GetComponent<ThrustMotor>();
			aMotor.itsMaxThrust = 10;
			aMotor.SetThrust(1);
			Run("wait 1");
			Assert.True(2 < aMotor.transform.position.y);
		}

		[Fact]
		public void SustainedFireLowersTheLifeOnTheMonitorUntilTheShipIsLostAndTheSortieCountsALoss()
		{
			Sortie();
			Dummy(new Vector3(0, 12, 0), 1000, 180, 26);
			Run("wait 1");
			Assert.True(MonitorLife < 0.9f);
			Run("wait 6");
			Assert.False(Ship);
			Assert.DoesNotContain("== scene HomeBase", Output.ToString());
			Run("wait 7");
			Assert.Contains("== scene HomeBase", Output.ToString());
			// The home base counts a sortie that came back as "4" as a loss: streak -1 in area 1.
			Assert.Equal("0 -1 1", Saved(1, "00A01"));
		}

		[Fact]
		public void AWreckNearbyIsCaughtIntoASlotAClickDropsItAndTheHeldOnesGoHome()
		{
			Sortie();
			WreckCatcherP aCatcher = Ship.GetComponent<WreckCatcherP>();
			foreach (int anId in new[] { 26, 33 }) {
				GameObject aWreck = (GameObject)Object.Instantiate(aCatcher.itsWreck, new Vector3(0, 2, 0), Quaternion.identity);
				Run("wait 0.1");
				aWreck.GetComponent<EnemyWreckController>().SetWreckId(anId);
				Run("wait 0.2");
				Assert.False(aWreck);
			}
			Assert.Equal(new[] { "0", "1" }, GUI.Records.Where(r => r.kind == "Button").Select(r => r.tooltip));
			Run("click 0", "wait 2");
			Assert.Equal(new[] { "0" }, GUI.Records.Where(r => r.kind == "Button").Select(r => r.tooltip));
			Assert.Equal(33, aCatcher.GetWreckId(0));
			Assert.True(GameObject.FindWithTag("WreckBody").transform.position.y < -3.6f);
			Run("press Break", "wait 2.5");
			Assert.Equal(new[] { 33, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, UserPrefsManager.GetIntTable("01C00"));
		}

		[Fact]
		public void BreakOpensTheReturnPortalTheShipLeavesAndTheSortieCountsAReturn()
		{
			Sortie();
			Run("press Break", "wait 2.2");
			Assert.False(Ship);
			Run("wait 2");
			Assert.Contains("== scene HomeBase", Output.ToString());
			// The home base counts a sortie that came back as "3" as a return: streak 1 in area 1.
			Assert.Equal("0 1 1", Saved(1, "00A01"));
		}

		[Fact]
		public void EachAreaRunsItsOwnFieldAndPlacesItsSpawners()
		{
			string[] aNames = { "Exercise Field", "Boundary Area", "Blast Zone", "Frenzy Swarm", "Rushers Front", "Asterold Belt", "Tricky Base", "Obstinate Troop", "Turbulent Path", "Central Fort" };
			for (int anArea = 0; anArea < 10; anArea++) {
				SortieManager.itsRecentBattleArea = anArea; // as the home base's number keys leave it
				Start("BattleField");
				Run("wait 1.5");
				Assert.Contains(aNames[anArea], Screen);
				Assert.True(GameObject.Find("EnemyStarter") || GameObject.Find("ObstacleStarter"), aNames[anArea]);
			}
		}

		[Fact]
		public void AHitLosesTheDefenceBThenIsDividedByTheDefenceAAndABlastPushes()
		{
			Sortie();
			Hull.HitRadius(new Vector3(0, 0.1f, 0), 0, false);
			Assert.Equal(1, Life.GetLifeRate());
			Hull.HitRadius(new Vector3(0, 10.2f, 0), 0, false);
			Assert.Equal(0.9f, Life.GetLifeRate(), 3);
			Hull.HitRadius(new Vector3(0, 10.2f, 0), 1, false);
			Assert.Equal(0.898f, Life.GetLifeRate(), 3);
			Hull.HitBlast(new Vector3(1, 0, 0), 0);
			Run("wait 0.02");
			Assert.True(0.2f < Ship.rigidbody.velocity.x);
		}

		[Fact]
		public void LifeRepairsAboveCriticalDrainsBelowItAndControlIsCutWhenEnding()
		{
			Sortie();
			Hull.HitRadius(new Vector3(0, 50.2f, 0), 0, false);
			Run("wait 1");
			Assert.InRange(Life.GetLifeRate(), 0.505f, 0.515f);
			Assert.InRange(Life.GetRepairRate(), 0.975f, 0.985f);
			Hull.HitRadius(new Vector3(0, 25.2f, 0), 0, false);
			Run("wait 1");
			Assert.InRange(Life.GetLifeRate(), 0.25f, 0.26f);
			Hull.HitRadius(new Vector3(0, 12.2f, 0), 0, false);
			Run("axis Thrust 1", "wait 1");
			Assert.True(Ship.rigidbody.velocity.magnitude < 0.1f);
			Hull.HitRadius(new Vector3(0, 20, 0), 0, false);
			Run("wait 0.1");
			Assert.False(Ship);
		}

		[Fact]
		public void WreckSlotsStayPackedHoldTenAndRefuseWhileADropShifts()
		{
			Sortie();
			WreckCatcherP aCatcher = Ship.GetComponent<WreckCatcherP>();
			for (int i = 1; i <= 11; i++) Assert.Equal(i <= 10, aCatcher.PickupWreck(i));
			aCatcher.DropWreck(2);
			Assert.False(aCatcher.PickupWreck(11));
			Run("wait 1.5");
			Assert.Equal(new[] { 1, 2, 4, 5, 6, 7, 8, 9, 10, 0 }, Enumerable.Range(0, 10).Select(aCatcher.GetWreckId));
			Assert.Equal(9, aCatcher.GetWreckCount());
			Assert.True(aCatcher.PickupWreck(11));
		}

		[Fact]
		public void TheStoreHoldsEachArmamentAtItsIdAndListsTheUnlockedOnes()
		{
			Sortie();
			GameObject[] aStore = Store;
			Assert.Equal(58, aStore.Count(a => a));
			Assert.All(Enumerable.Range(0, 100).Where(i => aStore[i]), i => Assert.Equal(i, aStore[i].GetComponent<ArmamentAction>().GetArmamentId()));
			ArmamentStoreManager aManager = ((GameObject)Object.Instantiate(Ship.GetComponent<ArmamentManager>().itsArmamentStore)).GetComponent<ArmamentStoreManager>();
			Run("wait 0.02");
			Assert.Equal(1, aManager.GetSize());
			Assert.Same(aStore[26], aManager.GetItem(0));
			aManager.itsArmaments[27] = aStore[26];
			Assert.Null(aManager.GetItemByEntry(27));
		}

		[Fact]
		public void TheSlotTableFitsUnlockedItemsAndSkipsEmptyAndUnknownSlots()
		{
			UserPrefsManager.SetIntTable("01A00", new[] { 26, 33, 63 }.Concat(new int[97]).ToArray());
			UserPrefsManager.SetIntTable("01B00", new[] { 1, 0, 7, 2 });
			Sortie();
			Assert.Contains("1 : Fireball_0", Screen);
			Assert.Contains("4 : Shieldorb_0", Screen);
			Assert.DoesNotContain("2 :", Screen);
			Assert.DoesNotContain("3 :", Screen);
			Run("press Select3");
			Assert.Contains("> 0 : Powerbeam_1", Screen);
			Run("press Select4");
			Assert.Contains("> 4 : Shieldorb_0", Screen);
		}
	}
}
