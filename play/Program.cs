// The start: dotnet run --project play -- [SCENE] builds the scene (EntranceHall by default) and runs
// the game from commands typed one a line (see README.md).
using System;
using UnityEngine;

namespace Play
{
	static class Program
	{
		static int Main(string[] theArguments)
		{
			Console.OutputEncoding = System.Text.Encoding.UTF8;
			var aHost = new Host(Console.Out);
			aHost.Start(theArguments.Length > 0 ? theArguments[0] : "EntranceHall");
			string aLine;
			while ((aLine = Console.ReadLine()) != null) {
				if (!aHost.Command(aLine)) return 0;
			}
			aHost.Command("quit");
			return 0;
		}
	}
}
