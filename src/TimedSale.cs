/*
 * A sale that also has a start time and a duration in minutes, and ends at startDate plus
 * durationInMinutes. Its JSON form adds those two fields to the base fields. CompareTo orders
 * timed sales by remaining active time, soonest ending first.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

[System.Serializable]
public class TimedSale : Sale, IComparable<TimedSale>
{
	public TimedSale ()
	{
	}
	
	/// <summary>
	/// Copies only the sale type and starts the clock now; the duration stays 0 until it is set.
	/// </summary>
	public TimedSale(Sale baseSale)
	{
		saleType = baseSale.saleType;
		startDate = DateTime.UtcNow;
	}
	
	public DateTime startDate { get; set; }
	public int durationInMinutes { get; set; }
	
	public override void Decode(Dictionary<string, object> decoded)
	{
		base.Decode(decoded);
		
		if (decoded.ContainsKey("startDate"))
		{
			startDate = DateTime.Parse(decoded["startDate"].ToString());
		}
		
		if (decoded.ContainsKey("durationInMinutes"))
		{
			durationInMinutes = int.Parse(decoded["durationInMinutes"].ToString());
		}
	}
	
	public override string Encode()
	{
		Dictionary<string, string> encoded = EncodeBaseAttributes();
		encoded.Add("durationInMinutes", durationInMinutes.ToString());
		encoded.Add("startDate", startDate.ToString());
		
		return Json.Serialize(encoded);
	}
	
	public int GetRemainingTimeInMinutes()
	{
		// Clamped to 0 after the end; otherwise whole minutes are truncated, so 90 seconds left
		// gives 1.
		if (DateTime.UtcNow > startDate.AddMinutes(durationInMinutes))
		{
			return 0;
		}
		
		return (int)(startDate.AddMinutes(durationInMinutes) - DateTime.UtcNow).TotalMinutes;
	}
	
	public TimeSpan GetRemainingActiveTime()
	{
		return startDate.AddMinutes(durationInMinutes) - DateTime.UtcNow;
	}
	
	public bool LimitedTimeActive()
	{
		// Sale types below TimedSale1_Jackpot are never limited-time active, whatever their dates.
		if(saleType < SaleType.TimedSale1_Jackpot)
		{
			return false;
		}
		
		return DateTime.UtcNow < startDate.AddMinutes(durationInMinutes);
	}
	
	public override string ToString ()
	{
		return base.ToString () + string.Format(", startDate = {0}, durationInMinutes = {1}, pricePont = {2}", startDate, durationInMinutes, pricePoint);
	}
	
	public int CompareTo(TimedSale compareSale)
    {
		return GetRemainingActiveTime().CompareTo(compareSale.GetRemainingActiveTime());
    }
}
