/*
 * Lets the player pick up to maxSelectCount (10) units from the box and sell them in one server
 * request. Selected entries live both in listData, which backs the icon list, and in
 * selectedDataList, whose order matches each entry's 1-based SelectNumber. SetBottomPanel
 * recomputes the total price and the count after every change. Closing the sort window with a
 * change reopens this content with the selected unique ids, and ContentActive restores the
 * selection from them. On success the Sell coroutine updates money and units in DataManager, then
 * reopens the screen with no argument, which drops the selection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>スラマー売却コンテンツ.</summary>
public class SellSlammerContent : NLContents {
	[SerializeField]
	private IconListContent listContent;
	[SerializeField]
	private Text totalMoneyText;
	[SerializeField]
	private Text selectCountText;
	[SerializeField]
	private Button sellButton;
	[SerializeField]
	private Text orderText;
	[SerializeField]
	private SlammerSortWindow sortWindow;

	private List<UnitIconData> listData = new List<UnitIconData>();
	private List<UnitIconData> selectedDataList = new List<UnitIconData>();
	private int totalMoney;
	private bool isSell;
	/// <summary>
	/// Reaching this count sets SelectOver on every entry; falling back below it clears the flag
	/// again.
	/// </summary>
	private int maxSelectCount = 10;
	
	/// <summary>起動.</summary>
	/// <param name="arg">初期化パラメータ.</param>
	public override void ContentActive(ContentsArgument arg = null) {
		base.ContentActive(arg);
		// isSell is only cleared here, so after one confirmed sale further OK taps start nothing
		// until the content is activated again.
		isSell = false;
		selectedDataList.Clear();
		if (arg is SlammerSellArgument) {
			SlammerSellArgument param = (SlammerSellArgument)(object)arg;

			// 売却選択済みのスラマーも含めてソートする
			listData = Singleton<DataManager>.Instance.GetUnitIconListWithSelect(contentType, param.SelectUnitList);
			// Ids are restored in the order given, so SelectNumbers follow the earlier selection
			// order. Ids not in listData, and units for which SetIconDisable returns true, are
			// skipped. For example, ids 5, 8, 9 with 8 skipped give 5 number 1 and 9 number 2.
			foreach (long unitId in param.SelectUnitList) {
				UnitIconData data = listData.Find(x => x.Unit.UnitUniqueID == unitId);
				if (data != null && !data.SetIconDisable(contentType)) {
					// 選択中に加える
					data.SelectNumber = selectedDataList.Count+1;
					selectedDataList.Add(data);
					// 選択上限なら他を選択不可にしておく
					if (selectedDataList.Count == maxSelectCount) {
						SetSelectOver(true);
						// Any ids beyond the limit are ignored.
						break;
					}
				}
			}
		} else {
			listData = Singleton<DataManager>.Instance.GetUnitIconList(contentType);
		}

		// ボトムパネルの選択中を表示する
		SetBottomPanel();
			
		// ソート表示する
		orderText.text = Utility.GetSortString(Singleton<DataManager>.Instance.SortType);

		// Box内データ0件かつ所持スラマー1件以上はフィルター対象0件。フィルター理由表示
		bool isFilterEmpty = (listData.Count == 0 && Singleton<DataManager>.Instance.GetUnitCount() > 0);
		listContent.Active(listData, contentType, selectedIcon, longPressIcon, isFilterEmpty);

		// 残り所持数のカウント表示
		listContent.SetCountText(Singleton<DataManager>.Instance.GetUnitCount(), Singleton<DataManager>.Instance.MaxUnitCount);
	}

	/// <summary>非起動.</summary>
	/// <param name="nextContent">遷移先ID.</param>
	public override void ContentDeactive(ContentTypes nextContent) {
		selectedDataList.Clear();
		listContent.Deactive();
		listData.Clear();
		base.ContentDeactive(nextContent);
	}

	/// <summary>他のコンテンツから戻るときに実行される.</summary>
	/// <param name="arg">初期化パラメータ.</param>
	public override void ContentCooperation(ContentsArgument arg = null) {
		base.ContentCooperation(arg);
		// Only returns from the detail screen are handled. The unit's disabled state is
		// recomputed, a selected unit that became disabled is deselected, and IsUpdate is set so
		// that the change reaches its icon.
		if (arg is SlammerDetailArgument) {
			SlammerDetailArgument param = (SlammerDetailArgument)(object)arg;
			if (param.UnitUniqueId.HasValue) {
				UnitIconData data = listData.Find(x => x.Unit.UnitUniqueID == param.UnitUniqueId.Value);
				if (data != null) {
					// 詳細画面での変更をアイコンに反映する
					bool isDisable = data.SetIconDisable(contentType);
					if (isDisable) {
						if (data.SelectNumber.HasValue) {
							RemoveSelectIcon(data);
						}
					}
					data.Disable = isDisable;
					data.IsUpdate = true;
				}
			}
		}
	}

	/// <summary>アイコン：選択.</summary>
	/// <param name="uniqueId">ユニークID.</param>
	protected virtual void selectedIcon(long uniqueId) {
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		// A tap on a selected unit lands in the else branch and deselects it. A tap on an
		// unselected unit at the limit also lands there, but with data null, so RemoveSelectIcon
		// returns and nothing changes.
		UnitIconData data = selectedDataList.Find(x => x.Unit.UnitUniqueID == uniqueId);
		if (data == null && selectedDataList.Count < maxSelectCount) {
			// 選択中に加える
			data = listData.Find(x => x.Unit.UnitUniqueID == uniqueId);
			if (data != null) {
				// 番号を追加する
				data.SelectNumber = selectedDataList.Count + 1;

				selectedDataList.Add(data);
				if (selectedDataList.Count == maxSelectCount) {
					SetSelectOver(true);
				}

				// 選択中を表示する
				SetBottomPanel();
			}
		} else {
			// スラマー選択を解除
			RemoveSelectIcon(data);
		}
	}

	/// <summary>アイコン：長押し.</summary>
	/// <param name="uniqueId">ユニークID.</param>
	protected virtual void longPressIcon(long uniqueId) {
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		ShowDetail(uniqueId);
	}

	/// <summary>スラマー詳細ダイアログオープン.</summary>
	protected void ShowDetail(long uniqueId) {
		SlammerDetailArgument args = new SlammerDetailArgument();
		args.UnitUniqueId = uniqueId;
		args.UnitId = null;
		args.Sender = ContentType;
		Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, args);
	}

	/// <summary>ボトムパネルの選択中を表示する.</summary>
	protected void SetBottomPanel() {
		totalMoney = 0;
		foreach (UnitIconData data in selectedDataList) {
			// The total is the sum of GetSellMoney over the selection; for example, units worth
			// 100 and 250 give 350. SellButtonTapped quotes this cached value.
			totalMoney += data.Unit.GetSellMoney();
		}
		totalMoneyText.text = totalMoney.ToString();
		selectCountText.text = selectedDataList.Count.ToString();
		// Selling is only possible with at least one unit chosen.
		sellButton.interactable = selectedDataList.Count > 0;
	}

	/// <summary>選択上限をセットする.</summary>
	protected void SetSelectOver(bool isOver) {
		foreach (UnitIconData data in listData) {
			data.SelectOver = isOver;
		}
	}

	/// <summary>アイコン：解除.</summary>
	protected void RemoveSelectIcon(UnitIconData data) {
		if (data == null) {
			return;
		}
		data.SelectNumber = null;

		// 解除したものをリストから取り除く
		if (selectedDataList.Remove(data)) {
			// 選択上限フラグを解除する
			if (selectedDataList.Count ==  maxSelectCount - 1) {
				SetSelectOver(false);
			}

			// 選択中のスラマーを番号順にソートしなおす
			selectedDataList.Sort(UnitIconData.CompareBySelectNumber);
			int selectNumber = 1;
			foreach (UnitIconData selectData in selectedDataList) {
				selectData.SelectNumber = selectNumber;
				selectNumber++;
			}

			// 選択中を表示する
			SetBottomPanel();
		}
	}

	/// <summary>ソートウィンドウを閉じた時の処理.</summary>
	protected void CloseSortWindow(bool isChange) {
		if (!isChange) {
			return;
		}

		// 選択しているスラマーに引き継いで移動
		SlammerSellArgument param = new SlammerSellArgument();
		param.Sender = ContentType;

		List<long> selectList = new List<long>();
		foreach (UnitIconData data in selectedDataList) {
			selectList.Add(data.Unit.UnitUniqueID);
		}
		param.SelectUnitList = selectList;
		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.SellSlammer, param, true);
	}

	/// <summary>順番ボタンタップ.</summary>
	public void OrderButtonTapped() {
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		sortWindow.ShowWindow(CloseSortWindow);
	}

	/// <summary>リセットボタンタップ.</summary>
	public void ResetButtonTapped() {
		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		// 選択しているスラマーをすべて解除する
		foreach (UnitIconData data in selectedDataList) {
			// SelectNumber is cleared on each entry before the list is emptied, because the
			// entries stay in listData.
			data.SelectNumber = null;
		}
		selectedDataList.Clear();
		SetBottomPanel();

		// 選択上限を解除する
		SetSelectOver(false);
	}

	/// <summary>売却ボタンタップ>.</summary>
	public void SellButtonTapped() {
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow();
		// Any unit of rarity 4 or higher adds a warning line to the confirmation.
		bool isRare = selectedDataList.Exists(x => x.Unit.UnitCharacter.CharacterParam.rarity >= 4);
		string message = string.Format("選択したスラマーを売却します。\n売却額は{0}Gです。\n\n本当によろしいですか？", totalMoney);
		if (isRare) {
			message = string.Format("選択したスラマーを売却します。\n売却額は{0}Gです。\n\n  ・レア４以上が含まれています。\n\n本当によろしいですか？", totalMoney);
		}
		window.ShowDoubleButtonWindow(message, "売却する", "キャンセル", this.CallbackOKButtonTapped, this.CallBackNGButtonTapped);
	}

	/// <summary>OKボタン.</summary>
	public void CallbackOKButtonTapped() {
		if (isSell) {
			return;
		}
		isSell = true;
		StartCoroutine(Sell());
	}

	/// <summary>NGボタン.</summary>
	public void CallBackNGButtonTapped() {
	}

	/// <summary>売却する.</summary>
	private IEnumerator Sell() {
		// The ids are taken from the selection at confirmation time, and this same list is later
		// passed to RemoveUnits.
		List<long> sellList = selectedDataList.Select(x => x.Unit.UnitUniqueID).ToList();
		// ユーザーID/対象スラマーのチェック
		if (!Singleton<DataManager>.Instance.PlayerId.HasValue || sellList.Count == 0) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("パラメーター不正の為、\n売却できませんでした。", "OK"));
			}
			Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.SellSlammer, null, true);
			yield break;
		}
		// ローディングON
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		//バージョンアップメンテナンスチェック
		var vmCheckRequest = Singleton<GameManager>.Instance.VersionMaintenance();
		yield return StartCoroutine(vmCheckRequest);
		var vmResponse = vmCheckRequest.Current as VersionMaintenanceResponse;
		// A maintenance result that calls for it sends the player to the title scene before any
		// sell request is made; other errors reload this screen.
		if (vmResponse.ChangeTitleScene) {
			Singleton<UIModalManager>.Instance.StopLoading();
			StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}
		if (vmResponse.IsError) {
			Singleton<UIModalManager>.Instance.StopLoading();
			Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.SellSlammer, null, true);
			yield break;
		}
		// リクエスト送信
		var sellRequest = Singleton<HTTPConnection>.Instance.RetryRequestUnitSell(Singleton<DataManager>.Instance.PlayerId.Value, sellList, 62f);
		yield return StartCoroutine(sellRequest);
		// ローディングOFF
		Singleton<UIModalManager>.Instance.StopLoading();
		// cast
		NLResponse<UnitSellResponse> unitSellResponse = sellRequest.Current as NLResponse<UnitSellResponse>;

		// エラー状態
		if (unitSellResponse.IsError) {
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow()) {
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(unitSellResponse.ErrorCode, unitSellResponse.ResponseErrorCode, "Sell"));
			}

			// 致命的なエラーが発生した場合、強制的にタイトルへ
			if (unitSellResponse.IsFatalError) {
				StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
				yield break;
			}

			// データ不正エラーはここでリカバリー
			if (HTTPConnection.IsDataUpdateError(unitSellResponse.ResponseErrorCode)) {
				var recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError(unitSellResponse.ResponseErrorCode);
				yield return StartCoroutine(recoveryApiRequest);

				var raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;

				if (raeResponse.ChangeTitleScene) {
					StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
					yield break;
				}
			}
			// Each non-fatal error path that does not leave for the title reloads this screen with
			// no argument, dropping the selection.
			Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.SellSlammer, null, true);
			yield break;
		}

		// On success the server's money total replaces the local one, and the sold units are
		// removed locally before the screen reloads.
		Singleton<DataManager>.Instance.SetMoney(unitSellResponse.Data.Money);
		Singleton<DataManager>.Instance.RemoveUnits(sellList);
		selectedDataList.Clear();
		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.SellSlammer, null, true);
	}
}
