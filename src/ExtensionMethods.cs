using System.Collections.Generic;
using UnityEngine;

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

	/// <summary>
	/// localPosition の Y だけを変える
	/// </summary>
	public static void SetLocalPositionY(this Transform transform, float y)
	{
		Vector3 position = transform.localPosition;
		position.y = y;
		transform.localPosition = position;
	}

	/// <summary>
	/// position を x, y, z にする
	/// </summary>
	public static void SetPosition(this Transform transform, float x, float y, float z)
	{
		transform.position = new Vector3(x, y, z);
	}

	/// <summary>
	/// position の Y だけを変える
	/// </summary>
	public static void SetPositionY(this Transform transform, float y)
	{
		Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
	}

	/// <summary>
	/// localPosition を x, y, z にする
	/// </summary>
	public static void SetLocalPosition(this Transform transform, float x, float y, float z)
	{
		transform.localPosition = new Vector3(x, y, z);
	}

	/// <summary>
	/// localScale を x, y, z にする
	/// </summary>
	public static void SetLocalScale(this Transform transform, float x, float y, float z)
	{
		transform.localScale = new Vector3(x, y, z);
	}

	/// <summary>
	/// サロゲート文字 (絵文字など) を含むか
	/// </summary>
	public static bool IsSurrogate(this string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return false;
		}
		foreach (char c in text)
		{
			if (char.IsSurrogate(c))
			{
				return true;
			}
		}
		return false;
	}
}
