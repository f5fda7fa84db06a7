// Stand-in for Unity's UnityEngine.Screen: a fixed 1280x720 screen whose orientation can be set.
namespace UnityEngine
{
	public static class Screen
	{
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;

		// The device's screen, landscape until the host turns it (EngineHost.Host.TurnScreen).
		internal static int screenWidth = 1280;
		internal static int screenHeight = 720;

		public static int width
		{
			get { return screenWidth; }
		}

		public static int height
		{
			get { return screenHeight; }
		}
	}
}
