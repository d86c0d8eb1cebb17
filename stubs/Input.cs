// Stand-in for Unity's engine: Input, the buttons and axes of the Input Manager, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		static readonly HashSet<string> itsHeld = new HashSet<string>();
		static readonly HashSet<string> itsDown = new HashSet<string>();
		static readonly HashSet<string> itsPressed = new HashSet<string>();
		static readonly HashSet<string> itsHolds = new HashSet<string>();
		static readonly HashSet<string> itsOneFrame = new HashSet<string>();
		static readonly Dictionary<string, float> itsAxes = new Dictionary<string, float>();
		static int itsResetFrame = -1;

		static bool isReset { get { return itsResetFrame == Time.frameCount; } }

		public static bool GetButton(string theName) { return !isReset && itsHeld.Contains(theName); }
		public static bool GetButtonDown(string theName) { return !isReset && itsDown.Contains(theName); }
		public static float GetAxis(string theName) { return !isReset && itsAxes.TryGetValue(theName, out float aValue) ? aValue : 0; }
		public static void ResetInputAxes() { itsResetFrame = Time.frameCount; }

		/// <summary>Host: the button goes down in the next frame and up after it.</summary>
		public static void Press(string theName) { itsPressed.Add(theName); }
		/// <summary>Host: the button goes down in the next frame and stays down until released.</summary>
		public static void Hold(string theName) { itsHolds.Add(theName); }
		public static void Release(string theName) { itsHolds.Remove(theName); itsHeld.Remove(theName); }
		/// <summary>Host: the axis keeps this value until changed.</summary>
		public static void SetAxis(string theName, float theValue) { itsAxes[theName] = Mathf.Clamp(theValue, -1, 1); }

		internal static void BeginFrame()
		{
			itsDown.Clear();
			foreach (string aName in itsOneFrame) if (!itsHolds.Contains(aName)) itsHeld.Remove(aName);
			itsOneFrame.Clear();
			foreach (string aName in itsPressed) { itsDown.Add(aName); itsHeld.Add(aName); itsOneFrame.Add(aName); }
			itsPressed.Clear();
			foreach (string aName in itsHolds) if (itsHeld.Add(aName)) itsDown.Add(aName);
		}

		internal static void Reset()
		{
			itsHeld.Clear(); itsDown.Clear(); itsPressed.Clear(); itsHolds.Clear(); itsOneFrame.Clear(); itsAxes.Clear();
			itsResetFrame = -1;
		}
	}
}
