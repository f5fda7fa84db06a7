/*
 * Debug helpers. LogClientError reports an error found on the client: it is logged (an optional
 * Unity object gives the log its context) and kept as ErrorReporter's last error.
 */
using UnityEngine;

public static class D
{
	public static void LogClientError(string message)
	{
		LogClientError(message, null);
	}

	public static void LogClientError(string message, object context)
	{
		ErrorReporter.LastError = message;
		ErrorReporter.LastStackTrace = System.Environment.StackTrace;
		Object unityContext = context as Object;
		if (unityContext != null)
		{
			Debug.LogError(message, unityContext);
		}
		else
		{
			Debug.LogError(message);
		}
	}
}
