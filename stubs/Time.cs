// Stand-in for Unity's engine: Time, a simulated clock that advances a fixed step each frame.
namespace UnityEngine
{
	public sealed class Time
	{
		static int itsFrameCount;
		internal static bool isFixed;

		public static int frameCount { get { return itsFrameCount; } }
		public static float time { get { return (float)(itsFrameCount * (double)Engine.FrameTime); } }
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }

		internal static void BeginFrame() { itsFrameCount++; }
		internal static void Reset() { itsFrameCount = 0; }
	}
}
