/*
 * Writes values (lists, dictionaries, strings, numbers) as JSON text for debug displays.
 * multiline puts each element on its own indented line; sortKeys orders dictionary keys.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

public static class PrettyPrint
{
	public static string printJSON(object value, bool multiline, bool sortKeys)
	{
		StringBuilder builder = new StringBuilder();
		Write(builder, value, multiline, sortKeys, 0);
		return builder.ToString();
	}

	/// <summary>
	/// Order matters. String is tested before IEnumerable because a string enumerates its
	/// characters, and IDictionary is tested before IEnumerable because a dictionary enumerates its
	/// entries.
	/// </summary>
	private static void Write(StringBuilder builder, object value, bool multiline, bool sortKeys, int depth)
	{
		if (value == null)
		{
			builder.Append("null");
		}
		else if (value is string)
		{
			// Only backslashes and double quotes are escaped. Any other character, newlines
			// included, is copied as it is.
			builder.Append('"').Append(((string)value).Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
		}
		else if (value is bool)
		{
			builder.Append((bool)value ? "true" : "false");
		}
		else if (value is IDictionary)
		{
			IDictionary dictionary = (IDictionary)value;
			List<string> keys = new List<string>();
			foreach (object key in dictionary.Keys)
			{
				keys.Add(key.ToString());
			}
			if (sortKeys)
			{
				// Ordinal sorting puts "B" before "a".
				keys.Sort(string.CompareOrdinal);
			}
			List<object> values = new List<object>();
			foreach (string key in keys)
			{
				values.Add(dictionary[key]);
			}
			WriteItems(builder, '{', '}', keys, values, multiline, sortKeys, depth);
		}
		else if (value is IEnumerable)
		{
			List<object> values = new List<object>();
			foreach (object item in (IEnumerable)value)
			{
				values.Add(item);
			}
			WriteItems(builder, '[', ']', null, values, multiline, sortKeys, depth);
		}
		else if (value is float || value is double || value is decimal)
		{
			// Invariant culture makes 1.5 print as "1.5" whatever the device locale.
			builder.Append(System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
		}
		else
		{
			// Integers, enums and any other value are written with ToString and without quotes.
			builder.Append(value.ToString());
		}
	}

	/// <summary>
	/// Example: {"a":1,"b":[2]} with multiline and sortKeys gives {, then a tab and "a": 1, on the
	/// next line, a tab and "b": [ on the line after, two tabs and 2, a tab and ], and } on its own
	/// line. Without multiline it gives {"a": 1, "b": [2]}.
	/// </summary>
	private static void WriteItems(StringBuilder builder, char open, char close, List<string> keys, List<object> values, bool multiline, bool sortKeys, int depth)
	{
		builder.Append(open);
		for (int i = 0; i < values.Count; i++)
		{
			if (i > 0)
			{
				builder.Append(multiline ? "," : ", ");
			}
			if (multiline)
			{
				builder.Append('\n').Append(new string('\t', depth + 1));
			}
			if (keys != null)
			{
				Write(builder, keys[i], multiline, sortKeys, depth + 1);
				builder.Append(": ");
			}
			Write(builder, values[i], multiline, sortKeys, depth + 1);
		}
		// An empty collection stays on one line as {} or [] even in multiline mode.
		if (multiline && values.Count > 0)
		{
			builder.Append('\n').Append(new string('\t', depth));
		}
		builder.Append(close);
	}
}
