// Stand-in for Unity's UnityEngine.Caching: there is no asset-bundle cache.
namespace UnityEngine
{
	public static class Caching
	{
		public static bool CleanCache()
		{
			return true;
		}
	}
}
