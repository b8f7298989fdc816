/*
 * Plays a short shake animation between a successful mix and its result. An activation with a
 * result argument starts one ShowEffectContent coroutine, which loads the base's image, shakes it
 * and finishes by closing the modal. ContentDeactive can stop the coroutine early and undoes the
 * loading overlay and background tint it may have left.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 合体演出コンテンツ (モーダル)
/// Shows the base unit's image, shakes it for a while (longer for a bonus), then closes itself and
/// passes the same argument to the screen underneath (MixedResultContent.ContentCooperation), which
/// fills in the result.
/// </summary>
public class MixedEffectContent : NLContents
{
	/// <summary>
	/// 演出の長さ (秒): 通常 / ボーナスあり
	/// </summary>
	private const float EffectTime = 1.5f;
	/// <summary>
	/// This longer time is used when ResultType is 1 or 2, and every other value gets the normal
	/// length.
	/// </summary>
	private const float BonusEffectTime = 2.5f;

	[SerializeField]
	private Image baseUnitImage;		// ベーススラマーの画像

	private SlammerMixedResultArgument param;

	/// <summary>
	/// 演出中 (二重に始めない)
	/// </summary>
	private Coroutine effectCoroutine;

	public override void ContentActive(ContentsArgument arg = null)
	{
		base.ContentActive(arg);

		param = null;
		if (arg is SlammerMixedResultArgument)
		{
			param = (SlammerMixedResultArgument)arg;
			// An activation while the effect is running does not start a second one.
			if (effectCoroutine == null)
			{
				effectCoroutine = StartCoroutine(ShowEffectContent());
			}
		}
	}

	public override void ContentDeactive(ContentTypes nextContent)
	{
		param = null;
		if (effectCoroutine != null)
		{
			// A coroutine stopped mid-effect cannot undo its own overlay and tint, so they are
			// reset here.
			StopCoroutine(effectCoroutine);
			Singleton<UIModalManager>.Instance.StopLoading();
			Singleton<ContentsManager>.Instance.SetModalBackgroundColor(Color.white);
		}
		effectCoroutine = null;

		base.ContentDeactive(nextContent);
	}

	/// <summary>
	/// 演出の終わり: モーダルを閉じ、同じ引数を下の画面に渡す
	/// </summary>
	public void FinishMixedAnimation()
	{
		baseUnitImage.sprite = null;
		baseUnitImage.enabled = false;

		// Passing param hands the result on to the screen below, which fills in its texts.
		Singleton<ContentsManager>.Instance.HideModalContents(param);
		ContentDeactive(ContentTypes.None);
	}

	private IEnumerator ShowEffectContent()
	{
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);

		// 画像が読めなくても演出は続ける
		Sprite unitImage = null;
		UnitData unit = Singleton<DataManager>.Instance.GetUnitDataOfId(param.BaseUnitUniqueId);
		if (unit != null && unit.UnitCharacter != null)
		{
			IEnumerator imageRequest = Singleton<NLResourceManager>.Instance.GetSlammerImage(unit.UnitCharacter.CharacterParam.character_id);
			yield return StartCoroutine(imageRequest);
			ResourceLoadResponse response = imageRequest.Current as ResourceLoadResponse;
			if (response != null && response.LoadCompleted)
			{
				unitImage = response.LoadImage;
			}
		}

		baseUnitImage.sprite = unitImage;
		baseUnitImage.transform.localPosition = Vector3.zero;
		baseUnitImage.enabled = true;
		Singleton<UIModalManager>.Instance.StopLoading();

		Singleton<ContentsManager>.Instance.SetModalBackgroundColor(new Color(0.5882353f, 0.5882353f, 0.5882353f));
		// 上下に震わせる (0.1 秒ごと)
		float time = param.ResultType == 1 || param.ResultType == 2 ? BonusEffectTime : EffectTime;
		// The time is rounded to whole 0.1 s steps: 15 steps for 1.5 s and 25 steps for 2.5 s.
		int steps = Mathf.RoundToInt(time / 0.1f);
		for (int i = 0; i < steps; i++)
		{
			// PingPong runs from 0 up to 10 and back, so the offset goes 15, 12 … 0 at step 5 …
			// -15 at step 10, then climbs again.
			baseUnitImage.transform.SetLocalPositionY((5 - Mathf.PingPong(i, 10)) * 3);
			yield return new WaitForSeconds(0.1f);
		}
		baseUnitImage.transform.localPosition = Vector3.zero;
		Singleton<ContentsManager>.Instance.SetModalBackgroundColor(Color.white);

		// 終わる前に外す (ContentDeactive がこのコルーチンを止めないように)
		effectCoroutine = null;
		FinishMixedAnimation();
	}
}
