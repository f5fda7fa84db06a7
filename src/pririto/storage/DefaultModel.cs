/*
 * Wraps a JSON-derived dictionary that carries a "version" key, and subclasses read their data
 * from mainDataSource. The members marked new hide those of DataModel, so calls made through a
 * DataModel reference don't reach them.
 */
using MiniJSON;
using System.Collections;
using System.Collections.Generic;
using System;

namespace pririto.storage {
	public class DefaultModel : DataModel
	{
		protected IDictionary mainDataSource;
		protected int version;

		public DefaultModel() {}
		public DefaultModel(IDictionary data) {
			mainDataSource = data;
			// Data without a "version" key gives version 0, because getVersion returns "0". A
			// non-numeric value makes int.Parse throw.
			version = int.Parse(this.getVersion());
		}

		/// <summary>
		/// Writes the version into the supplied dictionary itself, so the caller's dictionary is
		/// changed as well.
		/// </summary>
		new public virtual void update(IDictionary data, int version) {
			mainDataSource = data;

			if (!mainDataSource.Contains("version")) {
				mainDataSource.Add("version", version);
			} else {
				mainDataSource["version"] = version;
			}
		}

		public virtual void PostPlayerCreation(Player player) {
			//This is for DefaultModel which itself doesn't load or save players.
		}

		/// <summary>
		/// A null newData keeps the existing data, or an empty dictionary if there was none; in
		/// both cases only the version is written.
		/// </summary>
		new public virtual void forceClean(IDictionary newData, int version) {
			if (mainDataSource == null) {
				 mainDataSource = new Dictionary<string, object>();
			}

			if (newData != null) {
				mainDataSource = newData;
			}

			//if null, just checking that the version node is set up
			if (!mainDataSource.Contains("version")) {
				mainDataSource.Add("version", version);
			} else {
				mainDataSource["version"] = version;
			}
		}

		new public string getVersion() {
			if (mainDataSource == null || !mainDataSource.Contains("version")) {
				return "0";
			}

			return mainDataSource["version"].ToString();
		}

		public IDictionary getPersistentData() {
			return mainDataSource;
		}

		new public JsonDictionary getData() {
			return new JsonDictionary(mainDataSource);
		}

		/// <summary>
		/// Returns the first key in enumeration order. It is meant for dictionaries that hold one
		/// key, such as an item name mapped to its fields.
		/// </summary>
		protected string getDataName(IDictionary current) {
			var userEnumerator = current.Keys.GetEnumerator();
			userEnumerator.MoveNext();
			return userEnumerator.Current.ToString();
		}
	}
}
