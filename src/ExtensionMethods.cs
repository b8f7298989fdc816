using System.Collections.Generic;

/// <summary>
/// 拡張メソッド
/// </summary>
public static class ExtensionMethods
{
	/// <summary>
	/// The key is present and its value is not null (JsonConverter reads dic[key].ToString() after it).
	/// </summary>
	public static bool IsContainsKeyOrNullValue(this Dictionary<string, object> dic, string key)
	{
		return dic.ContainsKey(key) && dic[key] != null;
	}
}
