// Stand-in for Unity's UnityEngine.StackTraceUtility: the current .NET stack trace.
namespace UnityEngine
{
	public static class StackTraceUtility
	{
		public static string ExtractStackTrace()
		{
			return System.Environment.StackTrace;
		}
	}
}
