/*
 * The last error the game reported, for the debug screen.
 */
public static class ErrorReporter
{
	public static string LastError = "None";
	public static string LastStackTrace = "No Stack Trace";
}
