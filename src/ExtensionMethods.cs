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
	/// anchoredPosition の X だけを変える
	/// </summary>
	public static void SetAnchoredPositionX(this RectTransform rectTransform, float x)
	{
		Vector2 position = rectTransform.anchoredPosition;
		position.x = x;
		rectTransform.anchoredPosition = position;
	}

	/// <summary>
	/// anchoredPosition の Y だけを変える
	/// </summary>
	public static void SetAnchoredPositionY(this RectTransform rectTransform, float y)
	{
		Vector2 position = rectTransform.anchoredPosition;
		position.y = y;
		rectTransform.anchoredPosition = position;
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
