// The machine's pay table on the full-screen help page: PaytableFactory's grid gives each line symbol a row
// (PaytableSpriteCluster) with the symbol, the counts that pay and their prizes from the machine's payout data.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class PaytablePrefab
	{
		public static void Build(GameObject help)
		{
			GameObject templates = Child(help, "Templates");
			templates.SetActive(false);
			GameObject row = Child(templates, "PaytableRow");
			PaytableSpriteCluster cluster = row.AddComponent<PaytableSpriteCluster>();
			GameObject symbol = Child(row, "Symbol");
			cluster.reelSymbol = symbol.AddComponent<ReelSymbol>();
			cluster.reelSymbol.sprite = Child(symbol, "Sprite").AddComponent<UISprite>();
			cluster.count = Label(row, "Count");
			cluster.prize = Label(row, "Prize");

			GameObject grid = Child(help, "Paytable");
			grid.AddComponent<UIGrid>();
			grid.AddComponent<PaytableFactory>().prefab = cluster;
		}
	}
}
