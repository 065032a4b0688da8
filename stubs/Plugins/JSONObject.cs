// Stand-in for the JSONObject asset (JSONObject, JSON): a small JSON reader/writer backed by System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

/// <summary>
/// A parsed JSON object or array. Values come back as string, long, double, bool, null or
/// JSONObject (nested object or array).
/// </summary>
public class JSONObject
{
	private readonly Dictionary<string, object> m_fields;
	private readonly List<object> m_items;

	internal JSONObject(Dictionary<string, object> fields)
	{
		m_fields = fields;
	}

	internal JSONObject(List<object> items)
	{
		m_items = items;
	}

	/// <summary>
	/// Element i of an array (null when out of range or not an array).
	/// </summary>
	public object this[int index]
	{
		get
		{
			if (m_items == null || index < 0 || index >= m_items.Count)
			{
				return null;
			}
			return m_items[index];
		}
	}

	private object Get(string key)
	{
		object v;
		if (m_fields != null && key != null && m_fields.TryGetValue(key, out v))
		{
			return v;
		}
		return null;
	}

	/// <summary>
	/// The value as text; "" when missing or null.
	/// </summary>
	public string optString(string key)
	{
		object v = Get(key);
		if (v == null)
		{
			return string.Empty;
		}
		if (v is double)
		{
			return ((double)v).ToString(CultureInfo.InvariantCulture);
		}
		if (v is bool)
		{
			return (bool)v ? "true" : "false";
		}
		return v.ToString();
	}

	/// <summary>
	/// The value as a whole number (numbers and numeric text); 0 otherwise.
	/// </summary>
	public long optLong(string key)
	{
		object v = Get(key);
		if (v is long)
		{
			return (long)v;
		}
		if (v is double)
		{
			return (long)(double)v;
		}
		if (v is string)
		{
			long l;
			if (long.TryParse((string)v, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
			{
				return l;
			}
			double d;
			if (double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				return (long)d;
			}
		}
		return 0;
	}

	public int optInt(string key)
	{
		return (int)optLong(key);
	}

	internal static object FromElement(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> fields = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
				{
					fields[p.Name] = FromElement(p.Value);
				}
				return new JSONObject(fields);
			case JsonValueKind.Array:
				List<object> items = new List<object>();
				foreach (JsonElement item in e.EnumerateArray())
				{
					items.Add(FromElement(item));
				}
				return new JSONObject(items);
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				if (e.TryGetInt64(out l))
				{
					return l;
				}
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}

	internal void WriteTo(StringBuilder sb)
	{
		JSON.Write(sb, m_fields != null ? (object)m_fields : m_items);
	}
}

public static class JSON
{
	/// <summary>
	/// Parses a JSON object or array. Throws on text that is not JSON.
	/// </summary>
	public static JSONObject Load(string json)
	{
		using (JsonDocument doc = JsonDocument.Parse(json))
		{
			JSONObject obj = JSONObject.FromElement(doc.RootElement) as JSONObject;
			if (obj == null)
			{
				throw new FormatException("JSON text is not an object or array: " + json);
			}
			return obj;
		}
	}

	/// <summary>
	/// Parses a JSON array of objects into a list; empty for empty text. Throws on text that is
	/// not a JSON array.
	/// </summary>
	public static List<JSONObject> MakeJSONArray(string json)
	{
		List<JSONObject> list = new List<JSONObject>();
		if (string.IsNullOrEmpty(json))
		{
			return list;
		}
		using (JsonDocument doc = JsonDocument.Parse(json))
		{
			if (doc.RootElement.ValueKind != JsonValueKind.Array)
			{
				throw new FormatException("JSON text is not an array: " + json);
			}
			foreach (JsonElement item in doc.RootElement.EnumerateArray())
			{
				list.Add(JSONObject.FromElement(item) as JSONObject);
			}
		}
		return list;
	}

	/// <summary>
	/// A new list to fill and pass to ToJson.
	/// </summary>
	public static List<object> MakeArray()
	{
		return new List<object>();
	}

	/// <summary>
	/// JSON text of a value: lists and arrays, dictionaries, JSONObject, strings, numbers, bools, null.
	/// </summary>
	public static string ToJson(object value)
	{
		StringBuilder sb = new StringBuilder();
		Write(sb, value);
		return sb.ToString();
	}

	internal static void Write(StringBuilder sb, object value)
	{
		if (value == null)
		{
			sb.Append("null");
		}
		else if (value is string)
		{
			WriteString(sb, (string)value);
		}
		else if (value is bool)
		{
			sb.Append((bool)value ? "true" : "false");
		}
		else if (value is JSONObject)
		{
			((JSONObject)value).WriteTo(sb);
		}
		else if (value is IDictionary)
		{
			sb.Append('{');
			bool first = true;
			foreach (DictionaryEntry e in (IDictionary)value)
			{
				if (!first)
				{
					sb.Append(',');
				}
				first = false;
				WriteString(sb, e.Key.ToString());
				sb.Append(':');
				Write(sb, e.Value);
			}
			sb.Append('}');
		}
		else if (value is IEnumerable)
		{
			sb.Append('[');
			bool first = true;
			foreach (object item in (IEnumerable)value)
			{
				if (!first)
				{
					sb.Append(',');
				}
				first = false;
				Write(sb, item);
			}
			sb.Append(']');
		}
		else if (value is IFormattable)
		{
			sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
		}
		else
		{
			WriteString(sb, value.ToString());
		}
	}

	private static void WriteString(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < 0x20)
					{
						sb.Append("\\u").Append(((int)c).ToString("x4"));
					}
					else
					{
						sb.Append(c);
					}
					break;
			}
		}
		sb.Append('"');
	}
}
