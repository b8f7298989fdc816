using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ランク表示 (数字スプライト)
/// One Image per digit, most significant first, made under this object as needed; numberSprites
/// holds the sprites of 0 to 9. rankText carries the same number as text.
/// </summary>
public class RankSpriteNumber : MonoBehaviour
{
	[SerializeField]
	private Sprite[] numberSprites = new Sprite[10];

	[SerializeField]
	private Text rankText;

	private readonly List<Image> digitImages = new List<Image>();

	private int rank;

	/// <summary>
	/// 表示中のランク
	/// </summary>
	public int Rank
	{
		get { return rank; }
	}

	/// <summary>
	/// ランクを表示する
	/// </summary>
	public void SetRank(int value)
	{
		rank = Mathf.Max(0, value);
		string digits = rank.ToString();
		while (digitImages.Count < digits.Length)
		{
			GameObject digit = new GameObject("Digit" + digitImages.Count, typeof(Image));
			digit.transform.SetParent(transform, false);
			digitImages.Add(digit.GetComponent<Image>());
		}
		for (int i = 0; i < digitImages.Count; i++)
		{
			bool used = i < digits.Length;
			digitImages[i].gameObject.SetActive(used);
			if (used)
			{
				int number = digits[i] - '0';
				digitImages[i].sprite = numberSprites != null && number < numberSprites.Length ? numberSprites[number] : null;
			}
		}
		rankText.text = digits;
	}
}
