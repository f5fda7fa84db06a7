/*
 * Builds the list of purchase product ids for the running game: the configured no-ads id always,
 * plus fixed ids only for the FairyTale or PowerSpin games.
 */
using System.Collections.Generic;

public class InGamePurchasesSettings
{
	public static List<string> GetInGamePurchases()
	{
		List<string> list = new List<string>();
		list.Add(App.Config.Key("noAdsUpgrade"));
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.FairyTale)
		{
			list.Add("slots_fairy_tale_buyboth1");
		}
		if (SlotsApp.getGame() == GlobalGameNames.GameNames.PowerSpin)
		{
			list.Add("slots_powerspin_6");
			list.Add("slots_powerspin_7");
			list.Add("slots_powerspin_8");
		}
		return list;
	}
}
