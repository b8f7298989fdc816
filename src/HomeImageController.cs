using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ホームのキャラクター画像
/// ImageNo is the deck slot it shows (0: unit 1, 1: unit 2, 2: unit 3); RotationScroll fades the
/// images at the back through SetImageAlpha.
/// </summary>
public class HomeImageController : MonoBehaviour
{
	[SerializeField]
	private int imageNo;

	/// <summary>
	/// デッキの枠番号
	/// </summary>
	public int ImageNo
	{
		get { return imageNo; }
	}

	/// <summary>
	/// 画像 (とその子の画像) の透明度
	/// </summary>
	public void SetImageAlpha(float alpha)
	{
		foreach (Image image in GetComponentsInChildren<Image>(true))
		{
			Color color = image.color;
			color.a = alpha;
			image.color = color;
		}
	}
}
