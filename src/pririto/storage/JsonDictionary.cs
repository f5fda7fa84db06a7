/*
 * A dictionary over parsed JSON with typed getters. Each getter converts the stored value (MiniJSON
 * gives long and double for numbers) and returns the given default when the key is missing or its
 * value does not convert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace pririto.storage {
	public class JsonDictionary : Dictionary<string, object>
	{
		public static readonly DateTime UnixTimeZero = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public JsonDictionary() {}

		public JsonDictionary(IDictionary data) {
			if (data == null) {
				return;
			}
			foreach (DictionaryEntry entry in data) {
				this[entry.Key.ToString()] = entry.Value;
			}
		}

		public int getInt(string key, int defaultValue) {
			object value;
			if (!TryGetValue(key, out value) || value == null) {
				return defaultValue;
			}
			try {
				return Convert.ToInt32(value, CultureInfo.InvariantCulture);
			}
			catch (Exception) {
				return defaultValue;
			}
		}

		public float getFloat(string key, float defaultValue) {
			object value;
			if (!TryGetValue(key, out value) || value == null) {
				return defaultValue;
			}
			try {
				return Convert.ToSingle(value, CultureInfo.InvariantCulture);
			}
			catch (Exception) {
				return defaultValue;
			}
		}

		public string getString(string key, string defaultValue) {
			object value;
			if (!TryGetValue(key, out value) || value == null) {
				return defaultValue;
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A missing key is false. Booleans, numbers (non-zero is true) and the strings "true"/"1"
		/// are read.
		/// </summary>
		public bool getBool(string key) {
			object value;
			if (!TryGetValue(key, out value) || value == null) {
				return false;
			}
			if (value is bool) {
				return (bool)value;
			}
			string text = value as string;
			if (text != null) {
				return text.ToLower() == "true" || text == "1";
			}
			try {
				return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
			}
			catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Returns the list stored under the key, or an empty list.
		/// </summary>
		public List<object> getList(string key) {
			object value;
			if (!TryGetValue(key, out value) || value == null) {
				return new List<object>();
			}
			List<object> list = value as List<object>;
			if (list != null) {
				return list;
			}
			List<object> copy = new List<object>();
			IList other = value as IList;
			if (other != null) {
				foreach (object item in other) {
					copy.Add(item);
				}
			}
			return copy;
		}

		/// <summary>
		/// Returns the object stored under the key as a JsonDictionary, or an empty one.
		/// </summary>
		public JsonDictionary getJsonDictionary(string key) {
			object value;
			if (!TryGetValue(key, out value) || value == null) {
				return new JsonDictionary();
			}
			JsonDictionary json = value as JsonDictionary;
			if (json != null) {
				return json;
			}
			return new JsonDictionary(value as IDictionary);
		}

		/// <summary>
		/// Reads a Unix time in seconds as a UTC date; a missing or unreadable value gives
		/// UnixTimeZero.
		/// </summary>
		public DateTime getEpochInUTC(string key) {
			object value;
			if (!TryGetValue(key, out value) || value == null) {
				return UnixTimeZero;
			}
			try {
				return UnixTimeZero.AddSeconds(Convert.ToDouble(value, CultureInfo.InvariantCulture));
			}
			catch (Exception) {
				return UnixTimeZero;
			}
		}
	}
}
