// Stand-in for Unity's UnityEngine.Time: a simulated clock, one frame = 1/30 s of game time, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameLength = 1f / 30f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance()
		{
			frameCount++;
			deltaTime = FrameLength * timeScale;
			time += deltaTime;
			realtimeSinceStartup += FrameLength;
		}

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			frameCount = 0;
			realtimeSinceStartup = 0f;
			timeScale = 1f;
		}
	}
}
