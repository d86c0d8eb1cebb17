// Stand-in for Unity's engine: PlayerPrefs, kept in a text file (the environment variable PLAYERPREFS,
// else playerprefs.txt in the working folder), one "key<TAB>value" line each, written on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static readonly Dictionary<string, string> itsEntries = new Dictionary<string, string>();
		static string itsLoadedPath;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

		static Dictionary<string, string> Entries {
			get {
				string aPath = Path.GetFullPath(FilePath);
				// When the resolved path changes, entries not yet saved are dropped and the new
				// file is read in their place.
				if (aPath != itsLoadedPath) {
					itsLoadedPath = aPath;
					itsEntries.Clear();
					if (File.Exists(aPath)) {
						foreach (string aLine in File.ReadAllLines(aPath, Encoding.UTF8)) {
							int aTab = aLine.IndexOf('\t');
							if (aTab > 0) itsEntries[Unescape(aLine.Substring(0, aTab))] = Unescape(aLine.Substring(aTab + 1));
						}
					}
				}
				return itsEntries;
			}
		}

		static string Escape(string theText) { return theText.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string theText)
		{
			var aBuilder = new StringBuilder();
			for (int i = 0; i < theText.Length; i++) {
				char c = theText[i];
				if (c == '\\' && i + 1 < theText.Length) {
					char n = theText[++i];
					aBuilder.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				} else aBuilder.Append(c);
			}
			return aBuilder.ToString();
		}

		/// <summary>Host: forgets what is in memory, so the next read loads the file again, as a new run does.</summary>
		internal static void Forget() { itsLoadedPath = null; }

		public static bool HasKey(string theKey) { return Entries.ContainsKey(theKey); }
		public static void DeleteKey(string theKey) { Entries.Remove(theKey); }

		public static string GetString(string theKey) { return GetString(theKey, ""); }
		public static string GetString(string theKey, string theDefault) { return Entries.TryGetValue(theKey, out string aValue) ? aValue : theDefault; }
		public static void SetString(string theKey, string theValue) { Entries[theKey] = theValue ?? ""; }

		/// <summary>
		/// Changes reach the file only here, whereas Unity also writes PlayerPrefs to disk when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			var aLines = new List<string>();
			foreach (var aPair in Entries) aLines.Add(Escape(aPair.Key) + "\t" + Escape(aPair.Value));
			aLines.Sort(StringComparer.Ordinal);
			File.WriteAllLines(itsLoadedPath, aLines, new UTF8Encoding(false));
		}
	}
}
