/*
 * The catalog of power items (powerups), grouped by location as ItemsModel reads them, from the
 * bundled data file "poweritems" (Resources "data/poweritems"). GetSample draws item names for
 * granted powerups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace pririto.storage {
	public class PowerItemsModel : ItemsModel
	{
		private const string DATA_FILE = "poweritems";

		private static PowerItemsModel catalog;

		public PowerItemsModel() {}
		public PowerItemsModel(IDictionary data) : base(data) {}

		private static PowerItemsModel Catalog {
			get {
				if (catalog == null) {
					IDictionary data = new DataStoring().LoadFromResources(DATA_FILE);
					catalog = new PowerItemsModel(data ?? new Dictionary<string, object>());
				}
				return catalog;
			}
		}

		/// <summary>
		/// The names of every item, in location order; the "version" key is not a location.
		/// </summary>
		public List<string> getItemNames() {
			List<string> names = new List<string>();
			foreach (string location in mainDataSource.Keys) {
				if (location == "version" || !(mainDataSource[location] is IList)) {
					continue;
				}
				foreach (JsonDictionary item in getItemsByLocation(location)) {
					names.Add(item.getString("item", string.Empty));
				}
			}
			return names;
		}

		/// <summary>
		/// Draws amount item names at random, with repeats; an empty catalog gives an empty list.
		/// </summary>
		public static IList GetSample(int amount) {
			List<string> names = Catalog.getItemNames();
			List<string> sample = new List<string>();
			if (names.Count == 0) {
				return sample;
			}
			for (int i = 0; i < amount; i++) {
				sample.Add(names[Random.Range(0, names.Count)]);
			}
			return sample;
		}
	}
}
