// The home base: walking, talking, choosing an area, the sortie, the exit and coming home,
// driven as the start drives them, and the rules of the sortie figures and the talk log.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Opens the home base and walks the player about on the grid.</summary>
	public abstract class HomeBaseTest : GameTest
	{
		/// <summary>Starts the home base and waits until the player may move.</summary>
		protected void Open()
		{
			Start("HomeBase");
			Run("wait 2.5");
		}

		/// <summary>
		/// Looked up on each read, because every Start builds a new scene with a new player.
		/// </summary>
		protected static Transform Player { get { return GameObject.Find("Player").transform; } }

		/// <summary>Holds the arrow for a direction (0 +z, 1 +x, 2 -z, 3 -x), lets go during the last step, and
		/// checks the player stops on the cell.</summary>
		protected void WalkTo(int theDirection, float theX, float theZ)
		{
			// Even directions move along z on the thrust axis and odd ones along x on the turn
			// axis; 0 and 1 push +1, 2 and 3 push -1. For example, 3 gives Turn -1, toward -x.
			string anAxis = theDirection % 2 == 0 ? "Thrust" : "Turn";
			Vector3 aTarget = new Vector3(theX, 0, theZ);
			Run("axis " + anAxis + " " + (theDirection < 2 ? "1" : "-1"));
			// Polls in 0.02 s steps, at most 400 times (8 s), until the player is within 0.9 of
			// the target. It then releases and waits 0.6 s so the last step ends on the cell
			// before the exact check.
			for (int i = 0; i < 400 && (Player.position - aTarget).magnitude > 0.9f; i++) Run("wait 0.02");
			Run("axis " + anAxis + " 0", "wait 0.6");
			Assert.Equal(aTarget, Player.position);
		}

		/// <summary>Faces a direction and walks into whatever stands on the next cell.</summary>
		protected void Bump(int theDirection)
		{
			string anAxis = theDirection % 2 == 0 ? "Thrust" : "Turn";
			// Holds the axis for 0.6 s to face the cell and try a step; whatever stands there
			// keeps the player in place.
			Run("axis " + anAxis + " " + (theDirection < 2 ? "1" : "-1"), "wait 0.6", "axis " + anAxis + " 0");
		}
	}

	public class HomeBaseTests : HomeBaseTest
	{
		[Fact]
		public void TheFirstPressTurnsAndTheNextStepsOneCellUntilAWallAndDoorsOpenNearby()
		{
			Open();
			// A 0.28 s press only turns: the position stays at zero and the direction becomes 3.
			Run("axis Turn -1", "wait 0.28", "axis Turn 0", "wait 0.3");
			Assert.Equal(Vector3.zero, Player.position);
			Assert.Equal(3, Player.GetComponent<PlayerCharacterMotor>().RefDirection());
			// The first UV of the door mesh changes when the door opens, so it is compared before
			// and after the walk.
			Vector2 aClosed = GameObject.Find("WarehouseDoor/FieldDoorR").GetComponent<MeshFilter>().mesh.uv[0];
			WalkTo(3, -2, 0);
			Assert.NotEqual(aClosed, GameObject.Find("WarehouseDoor/FieldDoorR").GetComponent<MeshFilter>().mesh.uv[0]);
			WalkTo(1, 1, 0);
			WalkTo(0, 1, 3);
			// Bumping east from (1, 3) meets a wall, and the position stays.
			Bump(1);
			Run("wait 1");
			Assert.Equal(new Vector3(1, 0, 3), Player.position);
		}

		[Fact]
		public void TheSideDoorOpensAsThePlayerPassesAndThePillarsCutCornersSlideHimRound()
		{
			Open();
			WalkTo(2, 0, -1);
			WalkTo(1, 20, -1);
			Vector2 aClosed = GameObject.Find("SideDoor/FieldDoorR1").GetComponent<MeshFilter>().mesh.uv[0];
			WalkTo(2, 20, -8);
			Assert.NotEqual(aClosed, GameObject.Find("SideDoor/FieldDoorR1").GetComponent<MeshFilter>().mesh.uv[0]);
			// A south key from (20, -8) ends on (19, -11) because the pillar's cut corner slides
			// the player one cell west. The east walk to (20, -13) slides the same way.
			WalkTo(2, 19, -11);
			WalkTo(2, 19, -12);
			WalkTo(1, 20, -13);
		}

		[Fact]
		public void WalkingIntoAPersonOpensTheLogUntilTheTalkEndsAndSavesItThenWalkingAwayTurnsThemBack()
		{
			Open();
			WalkTo(3, -4, 0);
			Bump(3);
			Run("wait 1");
			Assert.Contains("おやおや、こんな所に何の用だい。", Screen);
			NpcCharacterMotor aMan = GameObject.Find("WarehouseMan").GetComponent<NpcCharacterMotor>();
			// During the talk the man faces +x toward the player; after the player walks off he
			// turns back to 0.
			Assert.Equal(1, aMan.RefDirection());
			Run("wait 1");
			Assert.Contains("ここは只の物置だから、大した物は無いよ。", Screen);
			Assert.False(Player.GetComponent<PlayerLogManager>().RefLogBusy());
			// The talk is counted in the first value of 05A05, and the second talk gives a
			// different line.
			Assert.Equal(1, UserPrefsManager.GetIntTable("05A05")[0]);
			WalkTo(1, -2, 0);
			Assert.Equal(0, aMan.RefDirection());
			WalkTo(3, -4, 0);
			Bump(3);
			Run("wait 1.5");
			Assert.Contains("上で浚ってきたゴミの中で", Screen);
		}

		[Fact]
		public void TheClerkAndTheDeadEndAnswerToo()
		{
			Open();
			WalkTo(1, 4, 0);
			Bump(1);
			Run("wait 2");
			Assert.Contains("ご苦労さんです。", Screen);
			WalkTo(3, 0, 0);
			WalkTo(2, 0, -4);
			Bump(2);
			Run("wait 1");
			Assert.Contains("通路は基地の外部に続いていますが、", Screen);
			// The built map chunk keeps its cells and has no UnusedCell child.
			Transform aChunk = GameObject.Find("Map/MapChunk(Clone)").transform;
			Assert.NotNull(aChunk.Find("Cell"));
			Assert.Null(aChunk.Find("UnusedCell"));
		}

		[Fact]
		public void ANumberKeyChoosesTheAreaShownOnTheConsole()
		{
			Open();
			Assert.Contains("Area 0 : Exercise Field", Screen);
			Run("press Select3", "wait 0.1");
			Assert.Contains("Area 3 : Frenzy Swarm", Screen);
		}

		[Fact]
		public void FireCountsTheSortieAndLoadsTheBattleField()
		{
			Open();
			WalkTo(0, 0, 2);
			// Area 4 and Fire take 00A01 to {1, 0, 4} and 00C00 to "2".
			Run("press Select4", "press Fire", "wait 5");
			Assert.Contains("== scene BattleField", Output.ToString());
			Assert.Equal("2", UserPrefsManager.GetStringEntry("00C00", ""));
			Assert.Equal(new[] { 1, 0, 4 }, UserPrefsManager.GetIntTable("00A01"));
		}

		[Fact]
		public void BreakGoesBackToTheEntranceHall()
		{
			Open();
			Run("press Break", "wait 3");
			Assert.Contains("== scene EntranceHall", Output.ToString());
		}

		[Fact]
		public void ComingHomeIsCountedOnceAndTheOperatorsChoiceReportsIt()
		{
			Start("EntranceHall");
			UserPrefsManager.SetIntTable("00A00", new[] { 20, 0 });
			UserPrefsManager.SetIntTable("00A01", new[] { 3, 2, 5 });
			UserPrefsManager.SetIntTable("04A26", new[] { 1, 7, 1 });
			UserPrefsManager.SetStringEntry("00C00", "4");
			UserPrefsManager.SaveEntries();
			Open();
			// On load, coming home turns the second value of 00A01 from 2 into -1 and 00C00 from
			// "4" into "1".
			Assert.Equal(new[] { 3, -1, 5 }, UserPrefsManager.GetIntTable("00A01"));
			Assert.Equal("1", UserPrefsManager.GetStringEntry("00C00", ""));
			WalkTo(2, 0, -1);
			WalkTo(1, 1, -1);
			Bump(2);
			Run("wait 3");
			Assert.Contains("０：いいえ。 ／ １：はい。", Screen);
			Run("wait 2");
			// No answer marker shows while the choice waits; answering 0 adds it and gives no
			// report.
			Assert.DoesNotContain("> ", Screen);
			Run("press Select0", "wait 2");
			Assert.Contains("> いいえ。", Screen);
			Assert.DoesNotContain("出撃回数", Screen);
			WalkTo(0, 1, 0);
			WalkTo(2, 1, -1);
			Bump(2);
			// Answering 1 reports the figures: 3 sorties from 00A01 and 7 wrecks from the second
			// value of 04A26.
			Run("wait 3", "press Select1", "wait 3");
			Assert.Contains("現在までの出撃回数は 3 回。", Screen);
			Assert.Contains("壊滅したコロニーは 2 箇所。", Screen);
			Assert.Contains("前回の出撃は失敗ね。", Screen);
			Assert.Contains("回収した残骸は合計 7 個。", Screen);
		}

		[Fact]
		public void SortieFiguresKeepStreaksCountColoniesAndLeaveTheTrainingGroundOut()
		{
			Start("EntranceHall");
			UserPrefsManager.SetIntTable("00A01", new[] { 4, -2, 9 });
			UserPrefsManager.SetIntTable("01C00", new[] { 12, 5, 12, 0 });
			UserPrefsManager.SetStringEntry("00C00", "3");
			UserPrefsManager.SaveEntries();
			Open();
			// The figures are static, so they stay readable after the scene is rebuilt.
			Assert.Equal(1, SortieManager.itsLastBattleResult);
			Assert.Equal(20, SortieManager.itsLongLevel);
			Assert.Equal(20, SortieManager.itsShortLevel);
			SortieManager aSortie = GameObject.Find("HomeBaseConsole").GetComponent<SortieManager>();
			// Area 0 is the training ground, so counting a sortie there leaves the total at 4.
			aSortie.SelectEnemyArea(0);
			aSortie.CountSortie();
			Assert.Equal(4, SortieManager.itsTotalBattleCount);
			UserPrefsManager.SetStringEntry("00C00", "4");
			UserPrefsManager.SaveEntries();
			// A second Open reloads with 00C00 = "4", so the sortie manager is looked up again in
			// the new scene.
			Open();
			Assert.Equal(1, SortieManager.itsLastBattleResult);
			aSortie = GameObject.Find("HomeBaseConsole").GetComponent<SortieManager>();
			// ResetGame zeroes the short level, and 00A00 ends as {20, 0}.
			aSortie.ResetGame();
			Assert.Equal(0, SortieManager.itsShortLevel);
			Assert.Equal(new[] { 20, 0 }, UserPrefsManager.GetIntTable("00A00"));
		}
	}
}
