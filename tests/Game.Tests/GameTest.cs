// Drives the game as the start does: builds a scene with play's builders, types the start's commands,
// and reads what the game drew and saved. Each test gets its own save file and a fresh engine.
using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public abstract class GameTest : IDisposable
	{
		protected readonly StringWriter Output = new StringWriter();
		protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

		/// <summary>Every test runs on an ordinary day at 10:10 (the calendar's debug date), so no feast, lucky
		/// day or small-hours bonus changes its enemies or luck.</summary>
		static GameTest()
		{
			CalenderManager aCalendar = new GameObject("Calendar").AddComponent<CalenderManager>();
			aCalendar.itsDebugDate = 610;
			aCalendar.ApplyDebugDate();
		}

		protected GameTest()
		{
			Environment.SetEnvironmentVariable("PLAYERPREFS", PrefsFile);
			Engine.Reset();
		}

		/// <summary>Starts the program on the scene, as `dotnet run --project play -- SCENE` does.</summary>
		protected void Start(string theScene)
		{
			Engine.Reset();
			Host = new Host(Output);
			Host.Start(theScene);
		}

		protected Host Host { get; private set; }

		/// <summary>Runs the start's commands, one a line.</summary>
		protected void Run(params string[] theCommands)
		{
			foreach (string aCommand in theCommands) Host.Command(aCommand);
		}

		/// <summary>What the last frame drew, as the start prints it.</summary>
		protected static string Screen { get { return GUI.Text(); } }

		/// <summary>The save file's value for the key of an entry, or null.</summary>
		protected string Saved(int theEntry, string theKey)
		{
			if (!File.Exists(PrefsFile)) return null;
			foreach (string aLine in File.ReadAllLines(PrefsFile))
				if (aLine.StartsWith(theEntry + ":" + theKey + "\t")) return aLine.Substring(aLine.IndexOf('\t') + 1);
			return null;
		}

		public virtual void Dispose()
		{
			Assert.Empty(Engine.Errors);
			Engine.Reset();
			File.Delete(PrefsFile);
		}
	}
}
