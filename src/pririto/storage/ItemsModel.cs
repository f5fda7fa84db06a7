/*
 * Reads item lists grouped under location keys and flattens each entry into a JsonDictionary. Each
 * entry is a single-key map from the item name to its fields. For example, {"beach": [{"shell":
 * {"price": 5}}]} becomes one dictionary holding price 5 and item "shell".
 */
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage {
	public class ItemsModel: DefaultModel
	{
		public ItemsModel() {}
		public ItemsModel(IDictionary data) : base (data) {}

		public List<JsonDictionary> getItemsByLocation(string locationId) {
			return this.processItemsList(this.mainDataSource[locationId] as IList);
		}

		/// <summary>
		/// Walks the top-level keys in enumeration order, and every key counts toward the index. An
		/// index past the last key returns null.
		/// </summary>
		public List<JsonDictionary> getItemsByLocationIndex(int index) {
			int count = 0;
			foreach(string key in mainDataSource.Keys) {
				if(count != index) {
					count++;
				} else {
					return this.processItemsList(this.mainDataSource[key] as IList);
				} 
			}

			return null;
		}

		private List<JsonDictionary> processItemsList(IList current) {
			List<JsonDictionary> items = new List<JsonDictionary>();
			for(int i=0;i<current.Count; i++) {
				JsonDictionary dictionary = new JsonDictionary();

				//Getting item name
				string item = this.getDataName(current[i] as IDictionary);
				// Assumes each list entry is a Dictionary<string, object> whose single value is
				// another such dictionary; any other shape throws here.
				Dictionary<string, object> itemInfo = (current[i] as Dictionary<string, object>)[item] as Dictionary<string, object>;

				//Transfering the keys
				foreach(KeyValuePair<string, object> entry in itemInfo)
				{
				    dictionary.Add(entry.Key, entry.Value);
				}

				dictionary.Add("item", item);

				items.Add(dictionary);
			}

			return items;
		}
	}
}
