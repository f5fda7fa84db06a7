// Stand-in for Unity's UnityEngine.Debug: writes to standard output; errors start with "ERROR:", warnings with "WARNING:".
using System;

namespace UnityEngine
{
	/// <summary>
	/// Each call writes one line under a lock; context arguments are ignored and DrawLine draws
	/// nothing.
	/// </summary>
	public static class Debug
	{
		static readonly object gate = new object();

		static void Write(string prefix, object message)
		{
			lock (gate)
				Console.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message)
		{
			Write("", message);
		}

		public static void Log(object message, Object context)
		{
			Write("", message);
		}

		public static void LogWarning(object message)
		{
			Write("WARNING: ", message);
		}

		public static void LogWarning(object message, Object context)
		{
			Write("WARNING: ", message);
		}

		public static void LogError(object message)
		{
			Write("ERROR: ", message);
		}

		public static void LogError(object message, Object context)
		{
			Write("ERROR: ", message);
		}

		public static void LogException(Exception exception)
		{
			Write("ERROR: EXCEPTION: ", exception);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}
}
