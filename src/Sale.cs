/*
 * Holds one sale's data and moves it to and from string dictionaries serialized as JSON. Decode
 * reads any subset of the keys and leaves missing fields untouched; Encode writes every base field
 * as a string, and TimedSale extends both through EncodeBaseAttributes. Valid and RemainingTime
 * compare expirationTime with the current UTC time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MiniJSON;

[System.Serializable]
public class Sale
{
	/// <summary>
	/// Lowest price point a decoded sale can end up with.
	/// </summary>
	public const float MIN_PRICE_POINT = 1.99f;

	public Sale ()
	{
		saleWindowType = SaleWindowType.None;
	}
	
	public decimal amount { get; set; }
	public DateTime expirationTime { get; set; }
	public SaleType saleType { get; set; }
	public bool seen { get; set; }
	public float pricePoint { get; set; }
	public int packageIndex { get; set; }
	public SaleWindowType saleWindowType { get; set; }
	
	/// <summary>
	/// Each value is parsed from its ToString form, so a field may arrive as a string or as a
	/// number; the price point travels under the minimumPriceToPurchase key.
	/// </summary>
	public virtual void Decode(Dictionary<string, object> decoded)
	{
		if (decoded == null)
		{
			return;
		}
		
		if (decoded.ContainsKey("amount"))
		{
			amount = decimal.Parse(decoded["amount"].ToString());
		}
		
		if (decoded.ContainsKey("expirationTime"))
		{
			expirationTime = DateTime.Parse(decoded["expirationTime"].ToString());
		}
		
		if (decoded.ContainsKey("saleType"))
		{
			saleType = (SaleType)int.Parse(decoded["saleType"].ToString());
		}
		
		if (decoded.ContainsKey("seen"))
		{
			seen = bool.Parse(decoded["seen"].ToString());
		}
		
		if (decoded.ContainsKey("minimumPriceToPurchase"))
		{
			pricePoint = float.Parse(decoded["minimumPriceToPurchase"].ToString(), NumberStyles.Any);
		}
		
		if (decoded.ContainsKey("packageIndex"))
		{
			packageIndex = int.Parse(decoded["packageIndex"].ToString(), NumberStyles.Any);
		}
		
		if (decoded.ContainsKey("saleWindowType"))
		{
			saleWindowType = (SaleWindowType)int.Parse(decoded["saleWindowType"].ToString(), NumberStyles.Any);
		}
		
		// Applied even when the key is absent, so a sale with no price, or with 0.5, ends at 1.99,
		// while 4.99 is kept.
		pricePoint = Math.Max(pricePoint, MIN_PRICE_POINT);
	}
	
	public virtual string Encode()
	{
		Dictionary<string, string> encoded = EncodeBaseAttributes();
		
		return Json.Serialize(encoded);
	}
	
	protected Dictionary<string, string> EncodeBaseAttributes()
	{
		Dictionary<string, string> toEncode = new Dictionary<string, string>();
		toEncode.Add("amount", amount.ToString());
		toEncode.Add("expirationTime", expirationTime.ToString());
		toEncode.Add("saleType", ((int)saleType).ToString());
		toEncode.Add("seen", seen.ToString());
		toEncode.Add("minimumPriceToPurchase", pricePoint.ToString());
		toEncode.Add("packageIndex", packageIndex.ToString());
		toEncode.Add("saleWindowType", ((int)saleWindowType).ToString());
		return toEncode;
	}
	
	/// <summary>
	/// A non-purchasers reminder stops being valid once the player has bought anything; every other
	/// sale stays valid until expirationTime passes in UTC.
	/// </summary>
	public bool Valid {
		get {
			if (saleType == SaleType.non_purchasers_reminder && App.Player.TotalPurchase > 0)
			{
				return false;
			}
			
			return DateTime.UtcNow < expirationTime;
		}
	}
	
	/// <summary>
	/// Negative once the sale has expired.
	/// </summary>
	public TimeSpan RemainingTime {
		get {
			return expirationTime - DateTime.UtcNow;
		}
	}
	
	public override string ToString ()
	{
		return "saleType: " + saleType + ", expirationTime: " + expirationTime.ToLocalTime() + ", amount: " + amount + " pricePoint " + pricePoint + " packageIndex " + packageIndex;
	}
	
	
	/// <summary>
	/// True for every sale type declared at or after TimedSale1_Jackpot in SaleType.
	/// </summary>
	public bool IsTimedSale {
		get {
			if (saleType < SaleType.TimedSale1_Jackpot)
			{
				return false;
			}
			return true;
		}
	}
}
