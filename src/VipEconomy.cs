/*
 * Holds the single static table of VIP tiers and hands it out by reference. The table has 25
 * entries, each a dictionary with the same five integer keys. Their req_points thresholds rise
 * strictly from 0 to 2511200. Percent values are stored as whole numbers, and readers turn them
 * into fractions. A player's tier is the count of leading entries whose req_points the point total
 * meets, and since the getter returns the live list, any change made through it is seen by every
 * later reader.
 */
using System.Collections.Generic;

public class VipEconomy
{
	/// <summary>
	/// Entry i describes tier i + 1; readers subtract one from a level before indexing, so level 0
	/// has no entry.
	/// </summary>
	private static List<Dictionary<string, int>> VIPConfig;

	/// <summary>
	/// Runs once before the class is first used, so the table exists by the time
	/// GetVipConfiguration can be called.
	/// </summary>
	static VipEconomy()
	{
		// Order matters: level counting stops at the first unmet threshold, so entries must stay
		// sorted by req_points. The zero threshold of the first entry puts any non-negative total
		// at level 1 or higher, and that entry's zero percentages give no bonus. purchase_pct and
		// login_pct are equal in every entry, while vip_pct runs on a smaller scale; for example,
		// the fifth entry, read at level 5, gives 40 and 20, used as 0.40 and 0.20.
		VIPConfig = new List<Dictionary<string, int>>
		{
			new Dictionary<string, int>
			{
				{ "req_points", 0 },
				{ "purchase_pct", 0 },
				{ "vip_pct", 0 },
				{ "login_pct", 0 },
				{ "club_points", 0 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 750 },
				{ "purchase_pct", 10 },
				{ "vip_pct", 5 },
				{ "login_pct", 10 },
				{ "club_points", 10 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 2350 },
				{ "purchase_pct", 20 },
				{ "vip_pct", 10 },
				{ "login_pct", 20 },
				{ "club_points", 15 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 4450 },
				{ "purchase_pct", 30 },
				{ "vip_pct", 15 },
				{ "login_pct", 30 },
				{ "club_points", 20 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 7550 },
				{ "purchase_pct", 40 },
				{ "vip_pct", 20 },
				{ "login_pct", 40 },
				{ "club_points", 25 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 11800 },
				{ "purchase_pct", 50 },
				{ "vip_pct", 25 },
				{ "login_pct", 50 },
				{ "club_points", 35 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 16800 },
				{ "purchase_pct", 60 },
				{ "vip_pct", 30 },
				{ "login_pct", 60 },
				{ "club_points", 45 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 23800 },
				{ "purchase_pct", 70 },
				{ "vip_pct", 35 },
				{ "login_pct", 70 },
				{ "club_points", 55 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 32600 },
				{ "purchase_pct", 80 },
				{ "vip_pct", 40 },
				{ "login_pct", 80 },
				{ "club_points", 65 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 43200 },
				{ "purchase_pct", 90 },
				{ "vip_pct", 45 },
				{ "login_pct", 90 },
				{ "club_points", 75 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 56800 },
				{ "purchase_pct", 100 },
				{ "vip_pct", 50 },
				{ "login_pct", 100 },
				{ "club_points", 100 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 71400 },
				{ "purchase_pct", 110 },
				{ "vip_pct", 55 },
				{ "login_pct", 110 },
				{ "club_points", 125 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 88300 },
				{ "purchase_pct", 120 },
				{ "vip_pct", 60 },
				{ "login_pct", 120 },
				{ "club_points", 150 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 107200 },
				{ "purchase_pct", 130 },
				{ "vip_pct", 65 },
				{ "login_pct", 130 },
				{ "club_points", 175 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 129200 },
				{ "purchase_pct", 140 },
				{ "vip_pct", 70 },
				{ "login_pct", 140 },
				{ "club_points", 200 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 155200 },
				{ "purchase_pct", 160 },
				{ "vip_pct", 75 },
				{ "login_pct", 160 },
				{ "club_points", 225 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 195200 },
				{ "purchase_pct", 180 },
				{ "vip_pct", 80 },
				{ "login_pct", 180 },
				{ "club_points", 275 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 250200 },
				{ "purchase_pct", 200 },
				{ "vip_pct", 85 },
				{ "login_pct", 200 },
				{ "club_points", 325 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 320200 },
				{ "purchase_pct", 220 },
				{ "vip_pct", 90 },
				{ "login_pct", 220 },
				{ "club_points", 375 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 425200 },
				{ "purchase_pct", 240 },
				{ "vip_pct", 95 },
				{ "login_pct", 240 },
				{ "club_points", 425 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 550200 },
				{ "purchase_pct", 260 },
				{ "vip_pct", 100 },
				{ "login_pct", 260 },
				{ "club_points", 500 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 701200 },
				{ "purchase_pct", 280 },
				{ "vip_pct", 110 },
				{ "login_pct", 280 },
				{ "club_points", 575 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 1011200 },
				{ "purchase_pct", 300 },
				{ "vip_pct", 120 },
				{ "login_pct", 300 },
				{ "club_points", 650 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 1511200 },
				{ "purchase_pct", 350 },
				{ "vip_pct", 130 },
				{ "login_pct", 350 },
				{ "club_points", 725 }
			},
			new Dictionary<string, int>
			{
				{ "req_points", 2511200 },
				{ "purchase_pct", 400 },
				{ "vip_pct", 150 },
				{ "login_pct", 400 },
				{ "club_points", 1800 }
			}
		};
	}

	/// <summary>
	/// Returns the same list instance on every call, not a copy.
	/// </summary>
	public static List<Dictionary<string, int>> GetVipConfiguration()
	{
		return VIPConfig;
	}
}
