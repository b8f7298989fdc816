/*
 * Lets the player look up another player by user id and open that player's friend info screen in
 * request mode. SearchButtonTapped starts one SearchFriend coroutine at a time, guarded by
 * isSearch. The coroutine checks login state, empty input and the player's own id, then calls the
 * search API behind a loading overlay. Each failure shows a one-button modal, then either returns
 * to the title scene or calls SetEmpty, which clears the input and allows a new search. On success
 * it resolves the leader unit's character data locally and passes a copy of the friend data to the
 * friend info screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ServerDataDefine;
using MasterDataDefine;

public class FriendSearchContent : NLContents 
{
    [SerializeField]
    private InputField userIdInputField = null;                             //入力欄
    [SerializeField]
    private Text userIdText = null;                                         //IDテキスト

    /// <summary>
    /// Set when a search starts and cleared only by SetEmpty, so taps during a running search are
    /// ignored. On success or title-scene exits it stays true until the next ContentActive.
    /// </summary>
    private bool isSearch = false;                                          //検索したか

    public override void ContentActive(ContentsArgument arg)
    {
        base.ContentActive(arg);

        // Resets both the input and the search flag each time the screen opens.
        SetEmpty();

        userIdText.text = string.Format("あなたのID:<color=red>{0}</color>", Singleton<DataManager>.Instance.UserId);
    }

    public override void ContentDeactive(ContentTypes nextContent)
    {
        base.ContentDeactive(nextContent);
    }

    /// <summary>
    /// 検索ボタン押下
    /// </summary>
    public void SearchButtonTapped()
    {
        if (isSearch)
        {
            return;
        }

        Singleton<NLSoundManager>.Instance.SEButtonPlay();
        isSearch = true;

        StartCoroutine(SearchFriend());
    }

    protected void SetEmpty()
    {
        isSearch = false;
        userIdInputField.text = string.Empty;
    }

    private IEnumerator SearchFriend()
    {
        // PlayerId is nullable, and the request cannot be built without it, so the player is sent
        // to the title scene once the modal closes.
        if (Singleton<DataManager>.Instance.PlayerId == null)   //プレイヤーID情報取れない時は最初から
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
            }
            StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
            yield break;
        }
        string userId = userIdInputField.text;
        // Only null or empty input is rejected here; anything else, such as whitespace, goes to
        // the server as typed.
        if (string.IsNullOrEmpty(userId))
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nIDを入力してください。\n", "OK"));
            }

            SetEmpty();
            yield break;
        }

        //自分のIDはだめ
        if (Singleton<DataManager>.Instance.UserId == userId)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nあなたのIDです。\n", "OK"));
            }

            SetEmpty();
            yield break;
        }

        Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
        IEnumerator searchRequest = Singleton<HTTPConnection>.Instance.RetryRequestFriendSearch((int)Singleton<DataManager>.Instance.PlayerId, userId);
        // The retry request is an IEnumerator run as a child coroutine; its final Current holds
        // the response read below.
        yield return StartCoroutine(searchRequest);
        Singleton<UIModalManager>.Instance.StopLoading();

        NLResponse<FriendSearchResponse> friendSearchResponse = searchRequest.Current as NLResponse<FriendSearchResponse>;
        if (friendSearchResponse.IsError)                                                 //フレンド検索失敗
        {
            // Only InvalidUser counts as "player not found"; every other error goes through the
            // shared API error window and recovery handling.
            if (friendSearchResponse.ResponseErrorCode == APIErrorCode.InvalidUser)      //該当プレイヤーなしエラー
            {
                using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
                {
                    yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n該当IDのプレイヤーは\n見つかりませんでした。", "OK"));
                }

                SetEmpty();
                yield break;
            }
            else                                                //それ以外のエラー
            {
                using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
                {
                    yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(friendSearchResponse.ErrorCode, friendSearchResponse.ResponseErrorCode, "Search"));
                }

                // Fatal errors leave for the title scene without resetting. Data-update errors run
                // the recovery coroutine, which may also send the player to the title scene.
                // Otherwise the form is reset.
                if (friendSearchResponse.IsFatalError) //失敗時の処理
                {
                    StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));               //タイトルへ
                    yield break;
                }
                else if (HTTPConnection.IsDataUpdateError(friendSearchResponse.ResponseErrorCode))     //データ更新が必要なエラーチェック
                {
                    IEnumerator recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError(friendSearchResponse.ResponseErrorCode);
                    yield return StartCoroutine(recoveryApiRequest);

                    RecoveryAPIErrorResponse raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;
                    if (raeResponse.ChangeTitleScene)                                                    //タイトルへ
                    {
                        StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
                        yield break;
                    }
                }

                SetEmpty();
                yield break;
            }
        }

        //スラマー詳細の情報を取得・・・期限切れチェックや使用ヘルプはしないから独自で取得
        UnitCharacterData characterData = null;
        // Each level is null-checked, so a missing friend info or leader unit ends in the same
        // not-found message as InvalidUser.
        if (friendSearchResponse.Data != null && friendSearchResponse.Data.FriendInfo != null && friendSearchResponse.Data.FriendInfo.LeaderUnit != null)
        {
            characterData = Singleton<DataManager>.Instance.GetUnitCharacterDataOfId(friendSearchResponse.Data.FriendInfo.LeaderUnit.UnitID);
        }
        if (characterData == null)
        {
            using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
            {
                yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n該当IDのプレイヤーは\n見つかりませんでした。", "OK"));
            }

            SetEmpty();
            yield break;
        }
        
        FriendData friend = friendSearchResponse.Data.FriendInfo;
        FriendInfoArgument arg = new FriendInfoArgument();
        // The data passed on is built from the response plus the locally resolved character data.
        arg.SetData(friend.FriendDataCopy(characterData), FriendInfoTypes.Request);
        arg.Sender = contentType;
        Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.FriendInfo, arg);
    }
}
