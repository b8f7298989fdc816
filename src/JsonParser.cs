using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// JSON の読み書き
/// Reads JSON text into Dictionary&lt;string, object&gt; / List&lt;object&gt; with long, double, string, bool
/// and null values, the form every DeserializeResponse reads; writes such values back to text.
/// The parsing itself is the framework's (System.Text.Json).
/// </summary>
public static class JsonParser
{
	/// <summary>
	/// JSON テキストを解析する (不正なテキストは null)
	/// </summary>
	public static object Deserialize(string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}
		try
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return ToObject(document.RootElement);
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	/// <summary>
	/// JSON テキストにする
	/// </summary>
	public static string Serialize(object value)
	{
		return JsonSerializer.Serialize(value);
	}

	private static object ToObject(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> dic = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					dic[property.Name] = ToObject(property.Value);
				}
				return dic;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long number;
				if (element.TryGetInt64(out number))
				{
					return number;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
