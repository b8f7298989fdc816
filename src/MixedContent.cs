/*
 * Lets the player spend material units and gold to raise one base unit. The current choice lives
 * in mixedArgument, which other screens hand in on activation or after a detail view. SetUI
 * rebuilds baseUnit, materialUnits, the totals and the button state from that argument every time
 * it runs. The dialog's OK starts the Mix coroutine, which rechecks the conditions, asks the
 * server and, on success, updates DataManager before opening the result screen. isMixing blocks a
 * second send and any change to the materials until the request fails or the screen is activated
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 合体コンテンツ
/// Shows the base unit and up to 10 materials with the exp they give (UnitData.GetGainExp against the
/// base's attribute), the level the base reaches (UnitData.AttainedLevel) and the gold it costs
/// (UnitData.GetMixedMoney). The confirm button is enabled only when there is a material, the base
/// is below its level limit and the gold is affordable. After the server's answer the base's new
/// state goes to DataManager, the materials leave it, and MixedResultContent shows the result.
/// </summary>
public class MixedContent : NLContents
{
	/// <summary>
	/// 素材の上限 (MixedSelectContent と同じ)
	/// </summary>
	public const int MaxMaterialCount = 10;

	[SerializeField]
	private SlammerIconController baseUnitIcon;		// ベーススラマー
	[SerializeField]
	private SlammerIconController[] materialUnitIcons = new SlammerIconController[0];	// 素材スラマー (シーンの10枠)
	[SerializeField]
	private Text baseNameText;						// ベースの名前
	[SerializeField]
	private Text levelBeforeText;					// 現在のレベル
	[SerializeField]
	private Text levelAfterText;					// 合体後のレベル
	[SerializeField]
	private Text totalExpText;						// 獲得経験値
	[SerializeField]
	private Text totalPriceText;					// 費用
	[SerializeField]
	private Text materialCountText;					// 素材数
	[SerializeField]
	private Text messageText;						// 合体できるか
	[SerializeField]
	private Button confirmButton;					// 合体ボタン

	private SlammerMixedArgument mixedArgument = null;			// 引数
	private UnitData baseUnit = null;							// ベーススラマー
	private List<UnitData> materialUnits = new List<UnitData>();	// 素材スラマー
	private int totalExp;
	private int totalPrice;

	/// <summary>
	/// 通信中 (二重送信の防止。画面を出し直すと戻る)
	/// </summary>
	private bool isMixing;

	/// <summary>
	/// コンテンツ表示
	/// </summary>
	/// <param name="arg">引数 (SlammerMixedArgument: ベースと素材)</param>
	public override void ContentActive(ContentsArgument arg = null)
	{
		base.ContentActive(arg);
		// This flag is cleared on every activation, so a screen left during or after a request can
		// be used again the next time it is shown.
		isMixing = false;

		if (arg is SlammerMixedArgument)
		{
			// Any other argument, or none, keeps the argument already held, and SetUI rebuilds the
			// same selection from it.
			mixedArgument = (SlammerMixedArgument)arg;
		}
		SetUI();
	}

	/// <summary>
	/// コンテンツ非表示
	/// </summary>
	public override void ContentDeactive(ContentTypes nextContent)
	{
		baseUnit = null;
		materialUnits.Clear();
		base.ContentDeactive(nextContent);
	}

	/// <summary>
	/// スラマー詳細から戻った時: ロックが変わった素材は外れる
	/// </summary>
	public override void ContentCooperation(ContentsArgument arg = null)
	{
		base.ContentCooperation(arg);
		if (arg is SlammerDetailArgument && mixedArgument != null && !isMixing)
		{
			// The materials still selected are written back into the argument before SetUI filters
			// them again. A material whose lock changed in the detail view then fails
			// SetIconDisable and drops out. This is skipped while mixing so that the selection
			// being sent is not rebuilt.
			mixedArgument.MaterialUnitList = materialUnits.Select(x => x.UnitUniqueID).ToList();
			SetUI();
		}
	}

	/// <summary>
	/// 戻る時の引数 (ベース選択は使わない)
	/// </summary>
	public override ContentsArgument ReturnContentsArgument()
	{
		return mixedArgument;
	}

	// ボタンタップ

	/// <summary>
	/// ベーススラマーのタップ (ベース選択へ戻る)
	/// </summary>
	public void BaseUnitTapped(long uniqueId)
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		Singleton<ContentsManager>.Instance.ReturnContents();
	}

	/// <summary>
	/// 長押し (スラマー詳細)
	/// </summary>
	public void LongPressIcon(long uniqueId)
	{
		if (uniqueId == -1)
		{
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		SlammerDetailArgument param = new SlammerDetailArgument();
		param.UnitUniqueId = uniqueId;
		param.UnitId = null;
		param.Sender = ContentType;
		Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, param);
	}

	/// <summary>
	/// 素材枠のタップ (素材選択へ)
	/// </summary>
	public void MaterialUnitTapped(long uniqueId)
	{
		MaterialSelectButtonTapped();
	}

	/// <summary>
	/// 素材選択ボタン: MixedSelectContent が選んだ素材を SlammerMixedArgument で返してくる
	/// </summary>
	public void MaterialSelectButtonTapped()
	{
		// Without a base there is nothing to pick materials for, and while mixing the selection
		// must not change.
		if (baseUnit == null || isMixing)
		{
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		SlammerMixedArgument arg = new SlammerMixedArgument();
		arg.BaseUnitUniqueId = baseUnit.UnitUniqueID;
		arg.MaterialUnitList = materialUnits.Select(x => x.UnitUniqueID).ToList();
		// A positive scroll position from the argument is kept so the list reopens where it was.
		// Zero, a negative value or no argument give 1, the same value the base selection uses for
		// the top of the list.
		arg.ScrollBarValue = mixedArgument != null && mixedArgument.ScrollBarValue > 0f ? mixedArgument.ScrollBarValue : 1f;
		arg.Sender = ContentType;
		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.MixedSelect, arg);
	}

	/// <summary>
	/// 合体ボタン (確認ダイアログ)
	/// </summary>
	public void ConfirmButtonTapped()
	{
		if (baseUnit == null || materialUnits.Count == 0)
		{
			return;
		}
		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		NLModalWindow modal = Singleton<UIModalManager>.Instance.CreateModalWindow();
		// Both numbers come from the last SetUI, so the dialog shows exactly the count and gold
		// that Mix will send.
		string text = string.Format("合体に{0}体のスラマーと\n{1}Gを消費します。\n\n本当によろしいですか？", materialUnits.Count, totalPrice);
		modal.ShowDoubleButtonWindow(text, "合体する", "キャンセル", CallbackOKButtonTapped, CallBackNGButtonTapped);
	}

	public void CallbackOKButtonTapped()
	{
		if (isMixing)
		{
			return;
		}
		// The flag is set before the coroutine starts, so a second OK tap or a material change is
		// ignored until Mix ends in failure.
		isMixing = true;
		StartCoroutine(Mix());
	}

	public void CallBackNGButtonTapped()
	{
	}

	// 表示のセット

	/// <summary>
	/// 引数からベースと素材を作り直して表示する。素材は所持していて、ベースでなく、重複せず、
	/// 素材選択で選べるもの (ロック中・デッキのものは除く) を上限まで
	/// </summary>
	protected void SetUI()
	{
		// Each rebuild starts from a blank screen with the button disabled, so every early return
		// below leaves nothing from the previous selection.
		SetEmpty();
		baseUnit = null;
		materialUnits.Clear();
		if (mixedArgument == null)
		{
			SetConfirmButton();
			return;
		}

		DataManager dataManager = Singleton<DataManager>.Instance;
		baseUnit = dataManager.GetUnitDataOfId(mixedArgument.BaseUnitUniqueId);
		if (baseUnit == null)
		{
			SetConfirmButton();
			return;
		}

		if (mixedArgument.MaterialUnitList != null)
		{
			foreach (long uniqueId in mixedArgument.MaterialUnitList)
			{
				UnitData unit = dataManager.GetUnitDataOfId(uniqueId);
				// Ids not owned, the base itself and repeats are skipped. For example, [A, base,
				// A, B] gives the materials A and B.
				if (unit == null || unit.UnitUniqueID == baseUnit.UnitUniqueID || materialUnits.Contains(unit))
				{
					continue;
				}
				UnitIconData iconData = new UnitIconData(unit, dataManager.IsDeckMember(unit.UnitUniqueID));
				// The filter uses the material select screen's own rule, so the two screens cannot
				// disagree about which units may be materials.
				if (iconData.SetIconDisable(ContentTypes.MixedSelect))
				{
					continue;
				}
				materialUnits.Add(unit);
				if (materialUnits.Count == MaxMaterialCount)
				{
					break;
				}
			}
		}

		baseUnitIcon.SetupIcon(baseUnit, IconTextTypes.Level);
		if (baseUnit.UnitCharacter != null)
		{
			baseNameText.text = baseUnit.UnitCharacter.CharacterParam.name;
		}
		// Slots past the material count are blanked, so a shorter new selection leaves no old
		// icons behind.
		for (int i = 0; i < materialUnitIcons.Length; i++)
		{
			if (i < materialUnits.Count)
			{
				materialUnitIcons[i].Show();
				materialUnitIcons[i].SetupIcon(materialUnits[i], IconTextTypes.Level);
			}
			else
			{
				materialUnitIcons[i].SetEmpty();
			}
		}

		// 獲得経験値と費用 (MixedSelectContent の下部パネルと同じ計算)
		int attr = baseUnit.UnitCharacter == null ? -1 : baseUnit.UnitCharacter.CharacterParam.attribute;
		totalExp = 0;
		totalPrice = 0;
		foreach (UnitData unit in materialUnits)
		{
			// Exp and price are plain sums over the materials. For example, materials giving 100
			// and 250 exp at 50 and 80 gold make 350 exp for 130 gold. With no character data, the
			// attribute passed in is -1.
			totalExp += unit.GetGainExp(attr);
			totalPrice += unit.GetMixedMoney();
		}
		// AttainedLevel turns the summed exp into the level the base would reach, and the after
		// text shows MAX once that level reaches the character's level_max.
		int levelAfter = baseUnit.AttainedLevel(totalExp);
		levelBeforeText.text = baseUnit.IsLevelMax() ? "MAX" : baseUnit.Level.ToString();
		levelAfterText.text = baseUnit.UnitCharacter != null && levelAfter >= baseUnit.UnitCharacter.CharacterParam.level_max ? "MAX" : levelAfter.ToString();
		totalExpText.text = totalExp.ToString();
		totalPriceText.text = totalPrice.ToString();
		materialCountText.text = string.Format("{0} / {1}", materialUnits.Count, MaxMaterialCount);

		SetConfirmButton();
	}

	protected void SetEmpty()
	{
		baseUnitIcon.SetEmpty();
		foreach (SlammerIconController icon in materialUnitIcons)
		{
			icon.SetEmpty();
		}
		totalExp = 0;
		totalPrice = 0;
		baseNameText.text = string.Empty;
		levelBeforeText.text = string.Empty;
		levelAfterText.text = string.Empty;
		totalExpText.text = string.Empty;
		totalPriceText.text = string.Empty;
		materialCountText.text = string.Empty;
		messageText.text = string.Empty;
		confirmButton.interactable = false;
	}

	/// <summary>
	/// 合体できるか: ベース、素材、レベル、所持金の順に確かめ、最初に足りないものを出す
	/// </summary>
	protected void SetConfirmButton()
	{
		// The button starts disabled with red text, and only passing every check below turns it on
		// with white text.
		confirmButton.interactable = false;
		messageText.color = Color.red;
		if (baseUnit == null)
		{
			messageText.text = "ベース未選択";
			return;
		}
		if (materialUnits.Count == 0)
		{
			messageText.text = "素材未選択";
			return;
		}
		if (baseUnit.IsLevelMax())
		{
			messageText.text = "レベル最大";
			return;
		}
		if (!Singleton<DataManager>.Instance.IsCheckMoney(totalPrice))
		{
			messageText.text = "所持金不足";
			return;
		}
		confirmButton.interactable = true;
		messageText.text = "合体可能";
		messageText.color = Color.white;
	}

	/// <summary>
	/// 合体を送り、結果をローカルに反映して結果画面を開く
	/// </summary>
	private IEnumerator Mix()
	{
		// ダイアログの間に状態が変わっているかもしれないので確かめ直す
		if (!Singleton<DataManager>.Instance.PlayerId.HasValue ||
			baseUnit == null ||
			materialUnits.Count == 0 ||
			baseUnit.IsLevelMax() ||
			!Singleton<DataManager>.Instance.IsCheckMoney(totalPrice))
		{
			// The using block disposes the dialog once it has been tapped. isMixing is then
			// cleared so the player can change the selection and try again.
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("パラメーター不正の為、\n合体できませんでした。", "OK"));
			}
			isMixing = false;
			yield break;
		}

		// The loading overlay covers both requests and is stopped on every path that reaches them.
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);

		// バージョン・メンテナンスの確認 (何も消費しないうちに)
		IEnumerator versionMaintenanceCheck = Singleton<GameManager>.Instance.VersionMaintenance();
		yield return StartCoroutine(versionMaintenanceCheck);
		// Current holds the last value the finished coroutine yielded, which is how the check's
		// response is read.
		VersionMaintenanceResponse vmResponse = versionMaintenanceCheck.Current as VersionMaintenanceResponse;
		if (vmResponse.ChangeTitleScene)
		{
			Singleton<UIModalManager>.Instance.StopLoading();
			StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}
		else if (vmResponse.IsError)
		{
			Singleton<UIModalManager>.Instance.StopLoading();
			isMixing = false;
			yield break;
		}

		// The ids and the level are copied before the request, so the local update and the
		// level-up check refer to exactly what was sent.
		long baseId = baseUnit.UnitUniqueID;
		int beforeLevel = baseUnit.Level;
		List<long> materialList = materialUnits.Select(x => x.UnitUniqueID).ToList();
		IEnumerator mixRequest = Singleton<HTTPConnection>.Instance.RetryRequestUnitMix(
			Singleton<DataManager>.Instance.PlayerId.Value,
			baseId,
			materialList,
			totalPrice,
			62f);
		yield return StartCoroutine(mixRequest);
		Singleton<UIModalManager>.Instance.StopLoading();

		// This response is read the same way as the check's response: it is the last value yielded
		// by the request coroutine.
		NLResponse<UnitMixResponse> unitMixResponse = mixRequest.Current as NLResponse<UnitMixResponse>;
		if (unitMixResponse.IsError)
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(unitMixResponse.ErrorCode, unitMixResponse.ResponseErrorCode, "Mix"));
			}

			// 致命的なエラーはタイトルへ
			if (unitMixResponse.IsFatalError)
			{
				StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
				yield break;
			}
			// データ不正はユニットを取り直して、ベースだけで出し直す
			if (HTTPConnection.IsDataUpdateError(unitMixResponse.ResponseErrorCode))
			{
				// Recovery fetches the data again for this error code. The screen is then shown
				// again for the same base with no materials, since the chosen ones may no longer
				// exist.
				IEnumerator recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError(unitMixResponse.ResponseErrorCode);
				yield return StartCoroutine(recoveryApiRequest);
				RecoveryAPIErrorResponse raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;
				if (raeResponse.ChangeTitleScene)
				{
					StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
					yield break;
				}
				SlammerMixedArgument reloadArg = new SlammerMixedArgument();
				reloadArg.BaseUnitUniqueId = baseId;
				reloadArg.MaterialUnitList = new List<long>();
				reloadArg.ScrollBarValue = 1f;
				reloadArg.Sender = ContentType;
				Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.Mixed, reloadArg, true);
				yield break;
			}
			isMixing = false;
			yield break;
		}

		// 所持金・ベースの新しい状態・素材の削除 (サーバーの答えのとおり)
		UnitData mixedUnit = unitMixResponse.Data.Unit;
		Singleton<DataManager>.Instance.SetMoney(unitMixResponse.Data.Money);
		Singleton<DataManager>.Instance.UpdateUnit(mixedUnit);
		// materialList is the snapshot that was sent, so the units removed locally are the same
		// ones the server consumed.
		Singleton<DataManager>.Instance.RemoveUnits(materialList);

		SlammerMixedResultArgument arg = new SlammerMixedResultArgument();
		arg.BaseUnitUniqueId = mixedUnit.UnitUniqueID;
		arg.ResultType = unitMixResponse.Data.ResultType;
		// A level-up is judged against the level saved before sending. For example, level 12
		// before and 14 after sets the flag.
		arg.IsLevelup = mixedUnit.Level > beforeLevel;
		arg.Sender = ContentType;

		// 使った素材は戻ってきても選ばれていない
		materialUnits.Clear();
		// The argument keeps its base id, so coming back to this screen shows the mixed base with
		// an empty material list.
		if (mixedArgument != null)
		{
			mixedArgument.MaterialUnitList = new List<long>();
		}
		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.MixedResult, arg);
	}
}
