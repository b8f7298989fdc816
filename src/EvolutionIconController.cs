/*
 * Shows a unit's slammer image on a long-press icon, either empty and gray, plain white with its
 * counts hidden, or with a progress line that stays gray until enough are used. The counting
 * overload runs the plain setup first, then shows both text objects again.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvolutionIconController : LongPressButton
{
	[SerializeField]
	private Text slammerCountText;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		SetEmpty();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Resets the ids to -1 and clears the press state; the text objects keep their visibility.
	/// </summary>
	public void SetEmpty()
	{
		id = -1;
		id_int = -1;
		tapDisabled = false;
		pressed = false;
		tapped = false;
		bottomText.text = string.Empty;
		iconImage.sprite = null;
		iconImage.color = Color.gray;
	}

	public void SetupIcon(UnitCharacterData data)
	{
		if (data == null)
		{
			SetEmpty();
			return;
		}

		id = data.UnitId;
		id_int = data.UnitId;

		//おやっさん画像
		iconImage.sprite = Singleton<NLResourceManager>.Instance.GetSlammerIcon(data.CharacterParam.character_id);

		//クリック有効化
		iconButton.interactable = true;

		//おやっさん画像の色を白に変更
		iconImage.color = Color.white;

		//使用数の表示をなくす
		bottomText.gameObject.SetActive(false);

		// おやっさんの所持数も合わせて、表示を無くす
		slammerCountText.gameObject.SetActive(false);
	}

	public void SetupIcon(UnitCharacterData data, int totalCount, int useCount, int requiredCount)
	{
		SetupIcon(data);

		bottomText.gameObject.SetActive(true);

		// 所持数と使用数の表示
		slammerCountText.gameObject.SetActive(true);

		// Over-use is capped in the display: with requiredCount 3, useCount 5 shows "3 / 3" in
		// white, while useCount 2 shows "2 / 3" in gray.
		if (useCount >= requiredCount)
		{
			bottomText.text = string.Format("{0} / {0}", requiredCount);

			//おやっさん画像の色を白に変更
			iconImage.color = Color.white;
		}
		else
		{
			bottomText.text = string.Format("{0} / {1}", useCount, requiredCount);

			//おやっさん画像の色をグレーに変更
			iconImage.color = Color.gray;
		}

		slammerCountText.text = string.Format("{0}個所持", totalCount);
	}
}
