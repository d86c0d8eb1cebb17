// The entrance hall, driven as the start drives it, and the save store's rules.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test keeps one save file while Open restarts the engine, so a second Open shows only
	/// what the first run wrote to that file.
	/// </summary>
	public class EntranceHallTests : GameTest
	{
		/// <summary>
		/// Starts the entrance hall and lets a second pass so a frame is drawn before any command.
		/// Calling it again in the middle of a test is how the tests check what survives a restart.
		/// </summary>
		void Open()
		{
			Start("EntranceHall");
			Run("wait 1");
		}

		[Fact]
		public void ChosenSlotStaysChosenAfterARestart()
		{
			Open();
			Run("press Select3");
			Assert.Contains("> 3 nameless", Screen);
			// The restart reloads from the save file, so the marker still on slot 3 proves the
			// choice was written there.
			Open();
			Assert.Contains("> 3 nameless", Screen);
		}

		[Fact]
		public void RenameIsKeptAndAnEmptyNameBecomesNameless()
		{
			Open();
			Run("press Select2", "click 名前変更", "type Alice", "click 変更終了");
			Open();
			Assert.Contains("> 2 Alice", Screen);
			// Typing nothing leaves an empty name, which the hall stores and shows as nameless
			// instead of a blank slot.
			Run("click 名前変更", "type ", "click 変更終了");
			Assert.Contains("> 2 nameless", Screen);
			Assert.Equal("nameless", Saved(2, "EntryName"));
		}

		[Fact]
		public void EraseAsksFirstThenDeletesTheSlotsKeys()
		{
			Open();
			Run("press Select4", "click 名前変更", "type Bob", "click 変更終了");
			// A table put in slot 4 lets the erase be checked to remove every key of the slot, not
			// just the name.
			UserPrefsManager.SetIntTable("01A00", new[] { 26, 30, 0 });
			Run("click 名前消去", "click 消去しません");
			Assert.Contains("> 4 Bob", Screen);
			Run("click 名前消去", "click 消去します", "wait 2");
			Assert.Contains("> 4 nameless", Screen);
			Assert.Null(Saved(4, "EntryName"));
			Assert.Null(UserPrefsManager.GetIntTable("01A00"));
		}

		[Fact]
		public void HelpPagesTurnAndCountUp()
		{
			Open();
			Run("click 説明");
			Assert.Contains("page : 1 / 3", Screen);
			// The previous button is left off the first page and the next button off the last.
			Assert.DoesNotContain("[前]", Screen);
			Run("click 最後");
			Assert.Contains("page : 3 / 3", Screen);
			Assert.DoesNotContain("[次]", Screen);
			Run("click 前");
			Assert.Contains("2 / 3", Screen);
			Run("click 先頭", "click 戻る");
			Assert.Contains("[名前変更]", Screen);
		}

		[Fact]
		public void FireFadesOutAndLoadsTheHomeBase()
		{
			Open();
			Run("press Fire", "wait 1.5");
			Assert.Contains("> Loading Scene.\n== scene HomeBase", Output.ToString());
		}

		[Fact]
		public void BreakQuitsTheProgram()
		{
			Open();
			Run("press Break", "wait 1");
			Assert.True(Engine.HasQuit);
			Assert.Contains("== quit", Output.ToString());
		}

		[Fact]
		public void SaveStoreKeepsSlotsApartAndReadsTablesAndStrings()
		{
			// No wait follows Start here: the store's static calls act on whichever slot
			// SetCurrentEntry chose last.
			Start("EntranceHall");
			var aStore = GameObject.Find("EntranceHallManager").GetComponent<UserPrefsManager>();
			aStore.SetCurrentEntry(1);
			UserPrefsManager.SetStringEntry("EntryName", "One");
			UserPrefsManager.SetStringEntry("05A99", "0 0");
			aStore.SetCurrentEntry(2);
			// Slot 2 sees neither slot 1's string nor its table, so each read falls back to its
			// default or to null.
			Assert.Equal("?", UserPrefsManager.GetStringEntry("EntryName", "?"));
			Assert.Null(UserPrefsManager.GetIntTable("05A99"));
			Assert.Equal(7, UserPrefsManager.GetIntEntry("Scene", 7));
			UserPrefsManager.SetIntTable("02A00", new[] { 200, 26, 0 });
			Assert.Equal(new[] { 200, 26, 0 }, UserPrefsManager.GetIntTable("02A00"));
			// GetStringIndexed reads another slot without switching to it; an unset key there
			// gives an empty string, not a default.
			Assert.Equal("One", aStore.GetStringIndexed(1, "EntryName"));
			Assert.Equal("", aStore.GetStringIndexed(3, "EntryName"));
			aStore.SetCurrentEntry(1);
			// The string "0 0" reads back as the table {0, 0}, so a table is kept as
			// space-separated numbers.
			Assert.Equal(new[] { 0, 0 }, UserPrefsManager.GetIntTable("05A99"));
			UserPrefsManager.DeleteEntry("EntryName");
			Assert.Equal("", aStore.GetStringIndexed(1, "EntryName"));
			Assert.Equal(1, aStore.GetCurrentEntry());
		}
	}
}
