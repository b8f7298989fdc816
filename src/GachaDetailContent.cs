/*
 * Shows one gacha's cost and remaining plays and runs a play through the server. ContentActive
 * reads the gacha by the id in its GachaDetailArgument and fills the texts via SetUI, or SetEmpty
 * for a missing gacha. It enables confirmation only when the unit box is not over capacity.
 * ConfirmButtonTapped either starts GachaPlay or, when no play is possible, goes to the shop for a
 * dia gacha and back otherwise. GachaPlay checks maintenance, availability and parameters, then
 * plays, stores currency and units, refreshes the gacha list and opens the GachaEffect modal.
 * ContentCooperation chains the follow-up screens: one unit gets the open effect and then slammer
 * detail, several go to the result screen, and closing slammer detail reopens this screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ServerDataDefine;
using System.Linq;

public class GachaDetailContent : NLContents 
{
    [SerializeField]
    private Text titleText = null;                                              //タイトル
    [SerializeField]
    private Text costText = null;                                               //ガチャガチャコスト
    [SerializeField]
    private Text countText = null;                                              //所持数
    [SerializeField]
    private Text badgeText = null;                                              //排出バッジ
    [SerializeField]
    private Text buttonText = null;                                             //ボタンのテキスト

    /// <summary>
    /// Kept while active so ContentCooperation can reopen this screen with the same gacha id after
    /// slammer detail.
    /// </summary>
    private GachaDetailArgument gachaArgument;                                  //引き継ぎデータ
    private GachaData gachaData;                                                //ガチャデータ
    private bool isGacha = false;                                               //ガチャ中フラグ
    private bool gachaPlay = false;                                             //ガチャガチャ可能フラグ
    /// <summary>
    /// Confirm taps are ignored while this is false. It is set only when the box is not full, and
    /// it is cleared on deactivation and after a successful play, so a finished play cannot be
    /// confirmed again before reactivation.
    /// </summary>
    private bool isActive = false;                                              //表示時リクエストの完了フラグ

    public override void ContentActive(ContentsArgument arg = null)
    {
        base.ContentActive(arg);

        isActive = false;
        // Texts and both play flags are reset before the argument type is checked. An argument of
        // another type therefore leaves the ended state with a close button.
        SetEmpty();
        if (arg is GachaDetailArgument)
        {
            gachaArgument = (GachaDetailArgument)arg;
            // A null result for an unknown id makes SetUI fall back to SetEmpty.
            gachaData = Singleton<DataManager>.Instance.GetGachaData(gachaArgument.GachaId);
            SetUI();
            if (Singleton<DataManager>.Instance.IsUnitCountOver())
            {
                Singleton<UIModalManager>.Instance.CreateModalWindow().ShowDoubleButtonWindow("\nスラマーがいっぱいです。\nBOXの拡張を行うかスラマーの\n合成売却を行ってください", "拡張する", "合成売却", CallbackExtensionButtonTapped, CallBackSlammerButtonTapped);
            }
            else
            {
                isActive = true;
            }
        }
    }

    public override void ContentDeactive(ContentTypes nextContent)
    {
        isActive = false;
        gachaData = null;
        gachaArgument = null;

        base.ContentDeactive(nextContent);
    }

    /// <summary>
    /// Receives arguments back from contents this screen opened and picks the next step. The three
    /// checks are separate ifs tested in order.
    /// </summary>
    public override void ContentCooperation(ContentsArgument arg = null)
    {
        base.ContentCooperation(arg);

        if (arg is GachaResultArgument)
        {
            GachaResultArgument gachaResult = (GachaResultArgument)arg;
            // Example: a result with one unique id plays that unit's open effect; a ten-unit
            // result skips it and shows the result list; an empty list just returns.
            if (gachaResult.UnitUniqueIdList.Count == 1)
            {
                GachaOpenEffectArgument gachaOpenEffect = new GachaOpenEffectArgument();
                gachaOpenEffect.Sender = ContentType;
                gachaOpenEffect.UnitUniqueId = gachaResult.UnitUniqueIdList[0];
                Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.GachaOpenEffect, gachaOpenEffect);
            }
            else if (gachaResult.UnitUniqueIdList.Count > 1)
            {
                Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.GachaResult, gachaResult);
            }
            else
            {
                Singleton<ContentsManager>.Instance.ReturnContents();
            }
        }

        if (arg is GachaOpenEffectArgument)
        {
            GachaOpenEffectArgument gachaOpenEffect = (GachaOpenEffectArgument)arg;
            SlammerDetailArgument slammerDetail = new SlammerDetailArgument();
            slammerDetail.UnitUniqueId = gachaOpenEffect.UnitUniqueId;
            // Only the owned unique id identifies the unit here; UnitId is explicitly left null.
            slammerDetail.UnitId = null;
            slammerDetail.Sender = ContentType;
            Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, slammerDetail);
        }

        if (arg is SlammerDetailArgument)
        {
            // The screen reopens for the same gacha only if the argument is still held and the
            // data manager still knows the gacha id; otherwise it goes back.
            if (gachaArgument == null || !Singleton<DataManager>.Instance.ExitsGachaId(gachaArgument.GachaId))
            {
                Singleton<ContentsManager>.Instance.ReturnContents();
                return;
            }
            Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.GachaDetail, gachaArgument, true);
        }
    }

    /// <summary>
    /// コンテンツから戻る際のパラメータを返却
    /// </summary>
    /// <returns><see cref="ContentsArgument"/>.</returns>
    public override ContentsArgument ReturnContentsArgument()
    {
        // Going back from here hands the previous content no argument.
        return null;
    }

    public void ConfirmButtonTapped()
    {
        if (!isActive)
        {
            return;
        }
        Singleton<NLSoundManager>.Instance.SEButtonPlay();

        if (gachaPlay)
        {
            // isGacha stops a second coroutine from starting on taps made while a play is still
            // running.
            if (isGacha)
            {
                return;
            }

            isGacha = true;

            StartCoroutine(GachaPlay());
        }
        else
        {
            // With no plays left, a dia gacha goes to the shop, matching the purchase label SetUI
            // set; other gachas just go back.
            if (gachaData != null && gachaData.IsDiaGacha)
            {
                Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.ShopMain);
            }
            else
            {
                Singleton<ContentsManager>.Instance.ReturnContents();
            }
        }
    }

    public void CallbackExtensionButtonTapped()
    {
        Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.ShopMain);
    }

    public void CallBackSlammerButtonTapped()
    {
        Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.SlammerMain);
    }

    /// <summary>
    /// テキスト類を空にする
    /// </summary>
    protected void SetEmpty()
    {
        // This state doubles as the display for a missing gacha: the ended message, no play
        // allowed and a close button.
        titleText.text = "このガチャは終了しました";
        costText.text = string.Empty;
        countText.text = string.Empty;
        badgeText.text = string.Empty;
        gachaPlay = false;
        isGacha = false;
        buttonText.text = "閉じる";
    }

    /// <summary>
    /// テキスト類を表示する
    /// </summary>
    protected void SetUI()
    {
        if (gachaData != null)
        {
            titleText.text = gachaData.Name;
            // This count is shown as the number of remaining plays, and it decides below whether
            // playing is allowed.
            int gachaCount = Singleton<DataManager>.Instance.GetGachaBadgeCount(gachaData.CostType, gachaData.CostNum);
            if (gachaCount > 0)
            {
                badgeText.text = string.Format("あと{0}回ガチャれるよ", gachaCount);
            }
            else
            {
                badgeText.text = "所持数不足です";
            }
            // Cost types other than these three keep the empty cost and holding texts left by
            // SetEmpty in ContentActive.
            switch (gachaData.CostType)
            {
                case CostType.FreePoint:
                    // For free gachas the badge text set above is overwritten, but the play flag
                    // still depends on gachaCount.
                    badgeText.text = "無料でガチャれるよ";
                    costText.text = string.Empty;
                    countText.text = string.Empty;
                    break;

                case CostType.FriendPoint:
                    costText.text = string.Format("１回： {0}フレンドポイント", gachaData.CostNum);
                    countText.text = string.Format("所持フレンドポイント： {0}", Singleton<DataManager>.Instance.FriendPoint);
                    break;

                case CostType.DiaPoint:
                    costText.text = string.Format("１回：ダイヤ {0}個", gachaData.CostNum);
                    countText.text = string.Format("所持ダイヤ数： {0}", Singleton<DataManager>.Instance.Dia);
                    break;
            }

            // If gachaCount is zero or less, the button reads purchase for a dia gacha and close
            // otherwise, and ConfirmButtonTapped branches on the same flag.
            if (gachaCount > 0)
            {
                gachaPlay = true;
                buttonText.text = "ガチャる";
            }
            else
            {
                gachaPlay = false;
                buttonText.text = gachaData.IsDiaGacha ? "購入" : "閉じる";
            }
        }
        else
        {
            SetEmpty();
        }
    }

    private IEnumerator GachaPlay()
    {
        // The overlay stays up through the maintenance check and the play request; each early exit
        // stops it before any modal.
        Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
        IEnumerator versionMaintenanceCheck = Singleton<GameManager>.Instance.VersionMaintenance();
        yield return StartCoroutine(versionMaintenanceCheck);

        VersionMaintenanceResponse vmResponse = versionMaintenanceCheck.Current as VersionMaintenanceResponse;
        // A title-scene request is checked before the error flag; a non-title error just resets
        // isGacha and goes back.
        if (vmResponse.ChangeTitleScene)
        {
            Singleton<UIModalManager>.Instance.StopLoading();
            StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));               //タイトルへ
            yield break;
        }
        else if (vmResponse.IsError)
        {
            Singleton<UIModalManager>.Instance.StopLoading();
            isGacha = false;
            Singleton<ContentsManager>.Instance.ReturnContents();
            yield break;
        }

		// When GachaEnable is false, the player sees a not-available message and goes back, with
		// isGacha reset so a later tap can start again.
		if (!Singleton<GameManager>.Instance.GachaEnable)
		{
            Singleton<UIModalManager>.Instance.StopLoading();
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nただいまのお時間は、\nガチャをご利用いただけません。\n", "OK"));
            }
			isGacha = false;
            Singleton<ContentsManager>.Instance.ReturnContents();
			yield break;
		}

        if (Singleton<DataManager>.Instance.PlayerId == null || gachaData == null)                                                  //プレイヤーID、ガチャ情報取れない時は最初から
        {
            Singleton<UIModalManager>.Instance.StopLoading();
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("パラメーター不正の為、\n実行できませんでした。", "OK"));
            }
            isGacha = false;
            Singleton<ContentsManager>.Instance.ReturnContents();
            yield break;
        }

        // PlayerId was checked for null just above, so the cast has a value.
        IEnumerator gachaRequest = Singleton<HTTPConnection>.Instance.RetryRequestGachaPlay((int)Singleton<DataManager>.Instance.PlayerId, gachaData.GachaID);
        yield return StartCoroutine(gachaRequest);
        Singleton<UIModalManager>.Instance.StopLoading();

        NLResponse<GachaPlayResponse> gachaPlayResponse = gachaRequest.Current as NLResponse<GachaPlayResponse>;
        if (gachaPlayResponse.IsError)                                                 //ガチャ失敗
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(gachaPlayResponse.ErrorCode, gachaPlayResponse.ResponseErrorCode, "Gacha"));
            }

            // Fatal errors go to the title scene without resetting isGacha. Data-update errors run
            // recovery, which may also go to the title scene. Remaining errors reset the flag and
            // go back.
            if (gachaPlayResponse.IsFatalError) //失敗時の処理
            {
                StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));               //タイトルへ
                yield break;
            }
            else if (HTTPConnection.IsDataUpdateError(gachaPlayResponse.ResponseErrorCode))     //データ更新が必要なエラーチェック
            {
                IEnumerator recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError(gachaPlayResponse.ResponseErrorCode);
                yield return StartCoroutine(recoveryApiRequest);

                RecoveryAPIErrorResponse raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;
                if (raeResponse.ChangeTitleScene)                                                    //タイトルへ
                {
                    StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
                    yield break;
                }
            }

            isGacha = false;
            Singleton<ContentsManager>.Instance.ReturnContents();
            yield break;
        }

        //ガチャ成功
        GachaPlayResponse response = gachaPlayResponse.Data;
        // Currency and units from the response are stored before the list refresh, so they are
        // kept even if that refresh fails and sends the player to the title scene.
        Singleton<DataManager>.Instance.SetDiamond(response.Point, response.FreePoint, response.PaidPoint);
        Singleton<DataManager>.Instance.SetFriendPoint(response.FriendPoint);
        List<long> newGetList = Singleton<DataManager>.Instance.AddUnits(response.UnitList);

        // A second overlay covers the gacha list refresh and the banner image load after the play.
        Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
        IEnumerator gachaListRequest = Singleton<HTTPConnection>.Instance.RetryRequestGachaList((int)Singleton<DataManager>.Instance.PlayerId);
        yield return StartCoroutine(gachaListRequest);

        NLResponse<GachaListResponse> gachaListResponse = gachaListRequest.Current as NLResponse<GachaListResponse>;
        // Unlike the play request, any error here ends at the title scene after the error window,
        // with no recovery step.
        if (gachaListResponse.IsError)                                                 //ガチャ取得
        {
            Singleton<UIModalManager>.Instance.StopLoading();
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(gachaListResponse.ErrorCode, gachaListResponse.ResponseErrorCode, "Gacha"));
            }

            StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));               //タイトルへ
            yield break;
        }

        Singleton<DataManager>.Instance.SetGachaList(gachaListResponse.Data);

        //ガチャ画像の読込(１つ目のガチャ画像だけ)
        IEnumerator gachaImageLoad = Singleton<DataManager>.Instance.LoadGachaBannerImage();
        yield return StartCoroutine(gachaImageLoad);

        Singleton<UIModalManager>.Instance.StopLoading();

        GachaResultArgument arg = new GachaResultArgument();
        arg.Sender = contentType;
        arg.GachaId = gachaData.GachaID;
        arg.UnitUniqueIdList = response.UnitList.Select(x => x.UnitUniqueID).ToList();      //ユニークIDでデータを取得するため
        arg.NewGetUnitList = newGetList;
        arg.EffectType = response.EffectType;
        arg.IsDiaGacha = gachaData.IsDiaGacha;
        // GachaEffectContent passes this same argument to HideModalContents when its animation
        // ends, and ContentCooperation above handles a GachaResultArgument.
        Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.GachaEffect, arg);
        
        // isActive becomes false while isGacha stays true, so confirm does nothing until the
        // screen is activated again.
        isActive = false;
    }
}
