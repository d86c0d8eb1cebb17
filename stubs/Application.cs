// Stand-in for Unity's engine: Application (level loading and quitting) and Debug (the log).
namespace UnityEngine
{
	public sealed class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }

		/// <summary>Loads the level at the end of this frame, through the builder the host registered.</summary>
		public static void LoadLevel(string theName) { Engine.RequestScene(theName); }
		public static void Quit() { Engine.Quit(); }
	}

	public sealed class Debug
	{
		public static void Log(object theMessage) { System.Console.Error.WriteLine(theMessage); }

		public static void LogError(object theMessage)
		{
			Engine.Errors.Add(theMessage + "");
			System.Console.Error.WriteLine(theMessage);
		}

		/// <summary>Pauses the editor; there is no editor here.</summary>
		public static void Break() { }
	}
}
