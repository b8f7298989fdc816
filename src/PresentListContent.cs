/*
 * Shows the player's present list and runs the claim-all flow. ContentActive fills the page list
 * from DataManager's present nodes and passes selectedNode as the tap callback, which opens the
 * detail screen for a present with an id. AllGetButtonTapped starts PresentAllGet and keeps its
 * handle in requestCoroutine, which also acts as a busy flag: taps are ignored while it is set,
 * and ContentDeactive stops and clears it. PresentAllGet sends the claim-all request, applies the
 * received rewards, lists them in a modal, then refetches the list and reopens this screen.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class PresentListContent : NLContents
{
    [SerializeField]
    private PresentPageListContent listContent;

	/// <summary>
	/// Set while PresentAllGet runs. Every exit of that coroutine that stays on this screen sets it
	/// back to null, so the claim button works again.
	/// </summary>
	private Coroutine requestCoroutine;

	#region Active/Deactive
	public override void ContentActive(ContentsArgument arg = null)
	{
		base.ContentActive(arg);

        List<PresentPageListNodeData> dataList = Singleton<DataManager>.Instance.GetPresentNodeList();

        // selectedNode is handed over as the callback for a chosen entry.
        listContent.Active(dataList, contentType, selectedNode);
	}

	public override void ContentDeactive(ContentTypes nextContent)
	{
		// Stopping the coroutine here keeps a claim that is still in progress from reopening this
		// screen after it has been left. The field is cleared in either case, so the next
		// activation starts idle.
		if (requestCoroutine != null)
		{
			StopCoroutine(requestCoroutine);
		}
		requestCoroutine = null;

        listContent.Deactive();

		base.ContentDeactive(nextContent);
	}

    /// <summary>
    /// The button sound plays for any node. Navigation happens only when the node is a
    /// PresentPageListNodeController whose Id has a value.
    /// </summary>
    protected virtual void selectedNode(int itemCount, NodeController node)
	{
        Singleton<NLSoundManager>.Instance.SEButtonPlay();

        if (node is PresentPageListNodeController)
        {
            PresentPageListNodeController nodeController = node as PresentPageListNodeController;
            if (nodeController.Id.HasValue)
            {
                // プレゼント詳細画面に遷移
                PresentListArgument contentsArgument = new PresentListArgument();
                // Sender records this screen as the one that opened the detail view.
                contentsArgument.Sender = this.contentType;
                contentsArgument.PresentId = nodeController.Id.Value;

                Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.PresentDetail, contentsArgument);
            }
        }
	}

	#endregion

	#region ButtonTapped
	public void AllGetButtonTapped()
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		// The sound has already played, even when the tap is dropped because a claim is running.
		if (requestCoroutine != null)
		{
			return;
		}

		requestCoroutine = StartCoroutine(PresentAllGet());
	}
	#endregion

	#region API Requests
	/// <summary>
	/// Runs the claim in a fixed order. It first leaves early if the list is empty or there is no
	/// player id. It then sends the claim request, applies the rewards, shows a summary, and
	/// refetches the list. Each request runs under a loading overlay, which is stopped as soon as
	/// the request coroutine finishes.
	/// </summary>
	private IEnumerator PresentAllGet()
	{
		//リストにプレゼントがなかったら
		if (Singleton<DataManager>.Instance.PresentList.Count == 0)
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nプレゼントはありません\n", "OK"));
			}

			requestCoroutine = null;
			yield break;
		}

		//playerIdがnullだったら
		if (Singleton<DataManager>.Instance.PlayerId.HasValue == false)
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}

			requestCoroutine = null;
			StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}

		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		// The (int) cast on the nullable PlayerId is reached only after the HasValue check above.
		IEnumerator allGetRequest = Singleton<HTTPConnection>.Instance.RetryRequestPresentAllGet((int)Singleton<DataManager>.Instance.PlayerId, 62f);
		yield return StartCoroutine(allGetRequest);
		Singleton<UIModalManager>.Instance.StopLoading();

		// The response is the last value the retry coroutine yielded. Current holds it because the
		// yield above ran that coroutine to completion.
		NLResponse<PresentGetResponse> presentGetResponse = allGetRequest.Current as NLResponse<PresentGetResponse>;

		if (presentGetResponse.IsError)//200以外が返ってきたとき
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(presentGetResponse.ErrorCode, presentGetResponse.ResponseErrorCode, "Allget"));
			}

			// For a non-fatal error, a data-update error first runs GameManager's recovery, which
			// may send the player to the title. Otherwise the present list is reopened to show the
			// current data.
			if (!presentGetResponse.IsFatalError)//ゲーム続行エラー
			{
				if (HTTPConnection.IsDataUpdateError(presentGetResponse.ResponseErrorCode))//データが更新されているとき
				{
					IEnumerator recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError(presentGetResponse.ResponseErrorCode, false);
					yield return StartCoroutine(recoveryApiRequest);

					RecoveryAPIErrorResponse raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;
					if (raeResponse.ChangeTitleScene)//タイトルへ
					{
						StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
						yield break;
					}
				}
				requestCoroutine = null;

				Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.PresentList, null, true);
				yield break;
			}
			else//強制再起動
			{
				StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
				yield break;
			}
		}

		// The rewards are applied before the local present list is cleared. The list is rebuilt
		// from the server further down.
		Singleton<DataManager>.Instance.ReceivePresent(presentGetResponse.Data);
		Singleton<DataManager>.Instance.RemoveAllPresent();

        var sb = new StringBuilder();
        sb.AppendLine("プレゼントを受け取りました");

        // Only reward kinds with a nonzero amount get a line. For example, 30 diamonds and 0 money
        // give two lines: the heading and the diamond line.
        if (presentGetResponse.Data.PresentPoint > 0)
        {
            sb.AppendLine(string.Format("ダイヤ {0}個", presentGetResponse.Data.PresentPoint));
        }
        if (presentGetResponse.Data.PresentMoney > 0)
        {
            sb.AppendLine(string.Format("お金 {0}G", presentGetResponse.Data.PresentMoney));
        }
        if (presentGetResponse.Data.PresentFriendPoint > 0)
        {
            sb.AppendLine(string.Format("フレンドP {0}P", presentGetResponse.Data.PresentFriendPoint));
        }
        if (presentGetResponse.Data.UnitList.Count > 0)
        {
            sb.AppendLine(string.Format("スラマー {0}体", presentGetResponse.Data.UnitList.Count));
        }

        using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
        {
            yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator(sb.ToString(), "OK"));
        }

		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		// The list is refetched so the screen matches what the server still holds after the claim.
		IEnumerator presentListRequest = Singleton<HTTPConnection>.Instance.RetryRequestPresentList((int)Singleton<DataManager>.Instance.PlayerId, 62f);
		yield return StartCoroutine(presentListRequest);
		Singleton<UIModalManager>.Instance.StopLoading();

		NLResponse<PresentListResponse> presentListResponse = presentListRequest.Current as NLResponse<PresentListResponse>;

		if (presentListResponse.IsError)//200以外が返ってきたとき
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(presentListResponse.ErrorCode, presentListResponse.ResponseErrorCode, "Present"));
			}

			// A non-fatal list error leaves DataManager's list as RemoveAllPresent left it, and
			// the code falls through to reopen the screen.
			if (presentListResponse.IsFatalError)//強制再起動
			{
				StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
				yield break;
			}
		}
		else
		{
			Singleton<DataManager>.Instance.SetPresentList(presentListResponse.Data);
		}

		requestCoroutine = null;

		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.PresentList, null, true);
	}
	#endregion
}
