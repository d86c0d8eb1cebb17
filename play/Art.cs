// Blank placeholders for the game's art and sound, and the text files shipped in Assets/.
using System;
using System.IO;
using UnityEngine;

namespace Play
{
	static class Art
	{
		public static Texture2D Picture(string theName) { return Picture(theName, 64, 64); }

		public static Texture2D Picture(string theName, int theWidth, int theHeight)
		{
			return new Texture2D(theWidth, theHeight) { name = theName };
		}

		public static AudioClip Clip(string theName) { return new AudioClip(theName, 0.5f); }

		public static GUIStyle Style(string theName) { return new GUIStyle(theName); }

		/// <summary>The text file, or null when there is none: a table slot with no data.</summary>
		public static TextAsset TextOrNull(string theFile)
		{
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Assets", theFile)) ? Text(theFile) : null;
		}

		public static TextAsset Text(string theFile)
		{
			return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", theFile))) { name = Path.GetFileNameWithoutExtension(theFile) };
		}
	}
}
