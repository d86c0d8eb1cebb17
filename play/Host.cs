// The start's command loop: reads one command a line, drives the stand-in engine's input, clicks and frames,
// and prints what the game drew when it changes, and each scene load and the quit.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Play
{
	public sealed class Host
	{
		readonly TextWriter itsOut;
		string itsLastText = "";
		int itsLoadCount;

		public Host(TextWriter theOut) { itsOut = theOut; }

		/// <summary>Registers the scenes and loads the first one.</summary>
		public void Start(string theScene)
		{
			Scenes.Register();
			Engine.LoadScene(theScene);
			ReportLoad();
		}

		/// <summary>Runs one typed command; false once the game has quit.</summary>
		public bool Command(string theLine)
		{
			string[] aWords = theLine.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (aWords.Length == 0) return !Engine.HasQuit;
			string anArgument = aWords.Length > 1 ? aWords[1] : "";
			switch (aWords[0]) {
			case "press": Input.Press(anArgument); Frames(2); break;
			case "hold": Input.Hold(anArgument); Frames(1); break;
			case "release": Input.Release(anArgument); Frames(1); break;
			case "axis":
				string[] anAxis = anArgument.Split(' ');
				Input.SetAxis(anAxis[0], anAxis.Length > 1 ? float.Parse(anAxis[1], CultureInfo.InvariantCulture) : 0);
				Frames(1);
				break;
			case "click": GUI.Click(anArgument); Frames(2); break;
			case "type": GUI.Type(anArgument); Frames(1); break;
			case "wait":
				float aSeconds = anArgument == "" ? 1 : float.Parse(anArgument, CultureInfo.InvariantCulture);
				Frames(Mathf.Max(1, Mathf.RoundToInt(aSeconds / Engine.FrameTime)));
				break;
			case "quit": Engine.Quit(); break;
			default: itsOut.WriteLine("? commands: press, hold, release NAME; axis NAME VALUE; click CAPTION; type TEXT; wait SECONDS; quit"); return true;
			}
			if (Engine.HasQuit) itsOut.WriteLine("== quit");
			return !Engine.HasQuit;
		}

		/// <summary>Runs frames; what the old scene last drew is printed before the next scene's line.</summary>
		void Frames(int theCount)
		{
			for (int i = 0; i < theCount && !Engine.HasQuit; i++) {
				Engine.Frame();
				if (Engine.SceneLoadCount != itsLoadCount) ReportText();
				ReportLoad();
			}
			ReportText();
		}

		void ReportText()
		{
			string aText = GUI.Text();
			if (aText != itsLastText) {
				itsOut.Write(aText);
				itsLastText = aText;
			}
		}

		void ReportLoad()
		{
			if (Engine.SceneLoadCount == itsLoadCount) return;
			itsLoadCount = Engine.SceneLoadCount;
			itsOut.WriteLine("== scene " + Engine.LoadedScene);
		}
	}
}
