using UnityEngine;

/// <summary>
/// RectTransform の拡張メソッド
/// </summary>
public static class RectTransformExtensions
{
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
	/// anchoredPosition を x, y にする
	/// </summary>
	public static void SetAnchoredPosition(this RectTransform rectTransform, float x, float y)
	{
		rectTransform.anchoredPosition = new Vector2(x, y);
	}
}
