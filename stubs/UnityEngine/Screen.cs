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

		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}
	}
}
