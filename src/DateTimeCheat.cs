/*
 * The game's clock: the system time moved forward by Days, a debug offset (0 unless a tester
 * sets it).
 */
using System;

public static class DateTimeCheat
{
	public static int Days = 0;

	public static DateTime UtcNow
	{
		get { return DateTime.UtcNow.AddDays(Days); }
	}

	public static DateTime Now
	{
		get { return DateTime.Now.AddDays(Days); }
	}

	public static DateTime GetSimulatedUTCDateTime()
	{
		return UtcNow;
	}
}
