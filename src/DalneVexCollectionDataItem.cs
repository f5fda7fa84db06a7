/*
 * Holds one collection entry: a display name, a machine key and six level thresholds, built either
 * from decimal values or from strings parsed as numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class DalneVexCollectionDataItem
{
	public string prettyName;
	public string machineName;
	/// <summary>
	/// The list index is the level number; each constructor appends exactly six entries, so a new
	/// item holds levels 0 through 5.
	/// </summary>
	public List<decimal> levelThresholds = new List<decimal>();
	
	public DalneVexCollectionDataItem(string in_prettyName, string in_name, decimal lvl0, decimal lvl1, decimal lvl2, decimal lvl3, decimal lvl4, decimal lvl5)
	{
		prettyName = in_prettyName;
		machineName = in_name;
		levelThresholds.Add(lvl0);
		levelThresholds.Add(lvl1);
		levelThresholds.Add(lvl2);
		levelThresholds.Add(lvl3);
		levelThresholds.Add(lvl4);
		levelThresholds.Add(lvl5);
	}
	
	public DalneVexCollectionDataItem(string in_prettyName, string in_name, string lvl0, string lvl1, string lvl2, string lvl3, string lvl4, string lvl5)
	{
		prettyName = in_prettyName;
		machineName = in_name;

		// Invariant culture with NumberStyles.Any parses "1,000.5" as 1000.5 on any device locale;
		// a string that isn't a number makes Decimal.Parse throw, so the item is never built.
		levelThresholds.Add(Decimal.Parse(lvl0, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture));
		levelThresholds.Add(Decimal.Parse(lvl1, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture));
		levelThresholds.Add(Decimal.Parse(lvl2, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture));
		levelThresholds.Add(Decimal.Parse(lvl3, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture));
		levelThresholds.Add(Decimal.Parse(lvl4, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture));
		levelThresholds.Add(Decimal.Parse(lvl5, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture));
	}
	
}
