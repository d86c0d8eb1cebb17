// The home base's services: the terminal (mail, equipment lab, catalogue), the medium's settings, the
// operator's report, the elder's tips, the girl and her game, the helper daemon, the shrine and the badge.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Most tests start the entrance hall only to write entries with SaveEntries, then open the
	/// home base so those entries are what it loads.
	/// </summary>
	public class HomeBaseServiceTests : HomeBaseTest
	{
		/// <summary>
		/// Walks one cell south to (0, -1), three west to (-3, -1), bumps the terminal on the south
		/// side and waits out the zoom.
		/// </summary>
		void OpenTerminal()
		{
			Open();
			WalkTo(2, 0, -1);
			WalkTo(3, -3, -1);
			Bump(2);
			Run("wait 1.5");
		}

		[Fact]
		public void TheTerminalZoomsOpenAndShowsMailsAndTheCatalogueThenCloses()
		{
			OpenTerminal();
			Assert.Contains("情報端末にアクセス中です。マウスで操作して下さい。", Screen);
			Run("click mails");
			// The last of the two mails is shown first, and -1 steps back to the first.
			Assert.Contains("2 / 2", Screen);
			Run("click -1");
			Assert.Contains("1 / 2", Screen);
			Assert.Contains("着任のお知らせ", Screen);
			Run("click close", "click enemies");
			Assert.Contains("まだ情報が有りません。", Screen);
			Run("click close", "click close", "wait 1");
			Assert.DoesNotContain("[mails]", Screen);
			// Closing the terminal must also release the talk log, or the player could not move
			// again.
			Assert.False(Player.GetComponent<PlayerLogManager>().RefLogBusy());
		}

		/// <summary>
		/// Needs the player at the home base's start cell. Walks to (-1, -1), bumps the medium to
		/// the south and waits out the greeting.
		/// </summary>
		void TalkToMedium()
		{
			WalkTo(2, 0, -1);
			WalkTo(3, -1, -1);
			Bump(2);
			Run("wait 4");
		}

		[Fact]
		public void TheMediumSetsTheVolumeAndTogglesMeddlerMode()
		{
			Open();
			TalkToMedium();
			Assert.Contains("０：挨拶しただけです。 ／ １：音量調節 ／ ２：お節介モード", Screen);
			// The reset choice is hidden until a cleared game is saved, as the reset test below
			// shows.
			Assert.DoesNotContain("３：リセット", Screen);
			// Holding the thrust axis for 0.4 s in the volume dialog raises the volume to 100 %,
			// which is saved when the talk ends.
			Run("press Select1", "wait 1.5", "axis Thrust 1", "wait 0.4", "axis Thrust 0");
			Assert.Contains("音量 : 100 %", Screen);
			Run("press Select0", "wait 2");
			Assert.Equal(100, UserPrefsManager.GetIntEntry("SoundVolume", 0));
			Assert.True(PlayerSettingManager.isMeddlerMode);
			// Meddler mode is on at this point, so answering the second choice with 1 switches it
			// off and saves 0.
			Run("press Select2", "wait 2.5", "press Select1", "wait 1");
			Assert.Contains("はい、解除したよ。", Screen);
			Assert.False(PlayerSettingManager.isMeddlerMode);
			Assert.Equal(0, UserPrefsManager.GetIntEntry("MeddlerMode", 1));
		}

		[Fact]
		public void MeddlerModeSavedOffIsLoadedAndTheBattleFieldThenShowsNoHelpLines()
		{
			Start("EntranceHall");
			// Meddler mode is saved as off before the home base loads. The battlefield reached by
			// Fire then lists the armaments without the turning hint.
			UserPrefsManager.SetIntEntry("MeddlerMode", 0);
			UserPrefsManager.SaveEntries();
			Open();
			Run("press Fire", "wait 8");
			Assert.Contains("0 : Powerbeam_1", Screen);
			Assert.DoesNotContain("左右の矢印キーで旋回します。", Screen);
		}

		[Fact]
		public void AClearedGameCanBeResetFromTheMediumWhoSendsThePlayerBack()
		{
			Start("EntranceHall");
			// The reset turns {10, 10} into {10, 0}, puts 201 into 02A00 and sends the player back
			// to the entrance hall.
			UserPrefsManager.SetIntTable("00A00", new[] { 10, 10 });
			UserPrefsManager.SaveEntries();
			Open();
			TalkToMedium();
			Run("wait 2");
			Assert.Contains("３：リセット", Screen);
			Run("press Select3", "wait 1.5", "press Select1", "wait 8");
			Assert.Equal(new[] { 10, 0 }, UserPrefsManager.GetIntTable("00A00"));
			Assert.Contains(201, UserPrefsManager.GetIntTable("02A00"));
			Assert.Contains("== scene EntranceHall", Output.ToString());
		}

		[Fact]
		public void WrecksBroughtHomeRaiseLevelsUnlockArmamentsAndFillTheCatalogue()
		{
			Start("EntranceHall");
			// The home base reads these tables on load. 01C00 is deleted, 01A00 starts with 26,
			// 30, and the five 30s give 04A30 = {1, 5, 1}, so the catalogue shows 5 wrecks.
			UserPrefsManager.SetIntTable("01C00", new[] { 30, 30, 30, 30, 30, 12, 89, 0, 0, 0 });
			UserPrefsManager.SetIntTable("04A89", new[] { 0, 4, 0 });
			UserPrefsManager.SaveEntries();
			OpenTerminal();
			Assert.Null(UserPrefsManager.GetIntTable("01C00"));
			Assert.Equal(new[] { 26, 30 }, UserPrefsManager.GetIntTable("01A00")[0..2]);
			Assert.Equal(new[] { 1, 5, 1 }, UserPrefsManager.GetIntTable("04A30"));
			Run("click enemies", "click +1");
			Assert.Contains("残骸回収：5", Screen);
			// The catalogue page builds a clone of model 30, and the equipment lab removes it when
			// it opens.
			Assert.True(GameObject.Find("CatalogueModel30(Clone)"));
			Run("click close", "click equipments", "click slot 1", "click Firepellet");
			Assert.False(GameObject.Find("CatalogueModel30(Clone)"));
			Assert.Contains("Firepellet_1", Screen);
			Assert.Equal(1, UserPrefsManager.GetIntTable("01B00")[0]);
			// Choosing Firepellet for slot 2 moves it out of slot 1, giving {0, 1, 0}. After empty
			// and slot 1, it sits in the first place only.
			Run("click slot 2", "click Firepellet");
			Assert.Equal(new[] { 0, 1, 0 }, UserPrefsManager.GetIntTable("01B00")[0..3]);
			Run("click empty", "click slot 1", "click Firepellet");
			Assert.Equal(new[] { 1, 0, 0 }, UserPrefsManager.GetIntTable("01B00")[0..3]);
			// Balsamshot sprays from the meshes of what it sits on, here the lab's dummy.
			Run("click slot 2", "click Balsamshot", "wait 1.5");
			Assert.Contains("Balsamshot_1", Screen);
			Run("click close", "click mails");
			Assert.Contains("新しい装備「Balsamshot」", Screen);
			Run("click -1");
			Assert.Contains("新しい装備「Firepellet」", Screen);
			// After the lab closes, Fire starts a sortie and the battlefield lists Firepellet as
			// armament 1.
			Run("click close", "click close", "wait 1", "press Fire", "wait 8");
			Assert.Contains("1 : Firepellet_1", Screen);
		}

		/// <summary>Puts a person on stage next to the player at (0, 0, -1), on its right.</summary>
		void Beside(string theName)
		{
			NpcCharacterMotor aMotor = GameObject.Find(theName).GetComponent<NpcCharacterMotor>();
			// With the person at (1, -1) and the player walked to (0, -1), Bump(1) reaches them.
			aMotor.SetPositionY(0);
			aMotor.SetPositionXZ(1, -1);
			WalkTo(2, 0, -1);
		}

		[Fact]
		public void TheElderTellsOneTipATalkUntilTheSessionsTipsRunOutThenGoesToBedThroughTheLockedDoor()
		{
			Start("EntranceHall");
			// Starting from 05A99 = {1, 1}, three talks each give a tip and leave it at {2, 5}.
			// The fourth talk finds none left, and the elder goes to bed.
			UserPrefsManager.SetIntTable("05A06", new[] { 2, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
			UserPrefsManager.SetIntTable("05A99", new[] { 1, 1 });
			UserPrefsManager.SaveEntries();
			Open();
			WalkTo(2, 0, -1);
			WalkTo(1, 12, -1);
			WalkTo(2, 12, -7);
			Bump(2);
			Run("wait 2");
			Assert.Contains("まだ作業には出られておらぬのですな。", Screen);
			Bump(2);
			Run("wait 2.5");
			Assert.Contains("装備は情報端末で付け替えられますぞ。", Screen);
			Bump(2);
			Run("wait 2.5");
			Assert.Contains("広間の祠の周りを何度も回ると、運が良くなると聞きますな。", Screen);
			Assert.DoesNotContain("今日はもう休むとします。", Output.ToString());
			Assert.Equal(new[] { 2, 5 }, UserPrefsManager.GetIntTable("05A99"));
			Bump(2);
			Run("wait 3");
			Assert.Contains("今日はもう休むとします。", Screen);
			Assert.Contains("おやすみ。", Screen);
			Run("wait 9");
			// A person who has left the stage sits at y = -100, the same height the helper daemon
			// drops to.
			Assert.Equal(-100, GameObject.Find("Elder").transform.position.y);
		}

		[Fact]
		public void TheGirlAtTopFriendshipOffersHerGameWhoseHelpShowsAndWhichClosesOnZero()
		{
			Start("EntranceHall");
			UserPrefsManager.SetIntTable("05A07", new[] { 9, 0, 44, 1, 0, 0, 0, 0, 0, 0 });
			UserPrefsManager.SaveEntries();
			Open();
			Beside("Girl");
			Bump(1);
			Run("wait 2");
			Assert.Contains("こんにちは。", Screen);
			// The first talk raises the girl's third value from 44 to 45.
			Assert.Equal(45, UserPrefsManager.GetIntTable("05A07")[2]);
			Run("wait 1");
			Bump(1);
			Run("wait 2");
			Assert.Contains("ゲームして遊んでくれる？", Screen);
			Run("press Select1", "wait 2.5");
			Assert.Contains("順番にクリックするゲームです。", Output.ToString());
			// Clicking 1 to 9 in order finishes her game and saves 1 under 99B01.
			for (int i = 1; i <= 9; i++) Run("click " + i);
			Assert.Equal(1, UserPrefsManager.GetIntEntry("99B01", 0));
			Run("press Select0", "wait 1.5");
			Assert.Contains("終了しました。", Screen);
			// Answering 0 closes the game and its numbered buttons.
			Assert.DoesNotContain("[5]", Screen);
		}

		[Fact]
		public void TheHelperDaemonAppearsAfterALosingStreakAndGivesItsHelpOnce()
		{
			Start("EntranceHall");
			// With 00A01 = {6, -6, 1}, the daemon stands at y = 0 on load. Taking its help saves
			// 06A00 = 1, turns 04A26 into {2, 0, 2} and drops the daemon to y = -100.
			UserPrefsManager.SetIntTable("00A01", new[] { 6, -6, 1 });
			UserPrefsManager.SaveEntries();
			Open();
			Transform aDaemon = GameObject.Find("HelperDaemon").transform;
			Assert.Equal(0, aDaemon.position.y);
			WalkTo(2, 0, -1);
			WalkTo(1, 3, -1);
			Bump(2);
			Run("wait 4");
			Run("press Select1", "wait 4");
			Assert.Equal(1, UserPrefsManager.GetIntEntry("06A00", 0));
			Assert.Equal(new[] { 2, 0, 2 }, UserPrefsManager.GetIntTable("04A26"));
			Assert.Equal(-100, aDaemon.position.y);
		}

		[Fact]
		public void WalkingRoundTheShrineSetsTheLuckAndTheBadgeShowsOnceEarned()
		{
			Start("EntranceHall");
			UserPrefsManager.SetIntTable("00A00", new[] { 20, 0 });
			UserPrefsManager.SetIntTable("04A26", new[] { 1, 100, 1 });
			UserPrefsManager.SaveEntries();
			Open();
			// These saved tables make the badge line show as soon as the home base opens.
			Assert.Contains("功績によりエキスパートと", Screen);
			WalkTo(2, 0, -1);
			WalkTo(3, -7, -1);
			WalkTo(2, -7, -5);
			// Six laps of the square (-7, -5), (-7, -7), (-9, -7), (-9, -5) set the first value of
			// 06A02 to 1.
			for (int i = 0; i < 6; i++) {
				WalkTo(2, -7, -7);
				WalkTo(3, -9, -7);
				WalkTo(0, -9, -5);
				WalkTo(1, -7, -5);
			}
			Assert.Equal(1, UserPrefsManager.GetIntTable("06A02")[0]);
		}
	}
}
