// Stand-in for the Chartboost SDK's CBExternal: the native bridge; does nothing.
namespace ChartboostSDK
{
	public static class CBExternal
	{
		public static void init(string appId, string appSignature)
		{
		}

		public static void setGameObjectName(string name)
		{
		}
	}
}
