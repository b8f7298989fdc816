/*
 * Shows one present's title and description and claims the present from the server. ContentActive
 * resolves the present from the id in PresentListArgument, and GetButtonTapped starts the
 * PresentGet coroutine. The coroutine handle in requestCoroutine stops a second claim from
 * starting and lets ContentDeactive halt a running one. PresentGet sends the request and handles
 * any errors. On success it updates DataManager, lists what was received and returns to the
 * previous content.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレゼント詳細コンテンツ
/// </summary>
public class PresentDetailContent : NLContents
{
	[SerializeField]
	private GameObject infoPanel;		// プレゼント情報表示パネル
	[SerializeField]
	private Text titleText;				// プレゼントタイトル
	[SerializeField]
	private Text detailText;			// プレゼント説明

	/// <summary>
	/// Non-null while a claim is running. It is reset to null on the paths that return to the
	/// previous content and when the player id is missing.
	/// </summary>
	private Coroutine requestCoroutine;
	private PresentListArgument presentArgument = null;

	/// <summary>
	/// 表示
	/// </summary>
	/// <param name="arg">引数</param>
	public override void ContentActive( ContentsArgument arg = null )
	{
		base.ContentActive(arg);
		
		presentArgument = null;
		SetEmpty();
		
		if( arg is PresentListArgument )
		{
			presentArgument = (PresentListArgument)arg;
			PresentData data = Singleton<DataManager>.Instance.GetPresentDataById(presentArgument.PresentId);
			
			// An unknown id gives null, and SetUI then leaves the info panel hidden.
			SetUI(data);
		}
	}

	/// <summary>
	/// 非表示時
	/// </summary>
	/// <param name="nextContent">移行先のコンテンツタイプ</param>
	public override void ContentDeactive( ContentTypes nextContent )
	{
		if( requestCoroutine != null )
		{
			StopCoroutine(requestCoroutine);
		}
		requestCoroutine = null;
		
		// Clearing on deactivation means the next opening never shows old text.
		SetEmpty();
		presentArgument = null;
		
		base.ContentDeactive(nextContent);
	}

	/// <summary>
	/// 表示を空にセット
	/// </summary>
	protected void SetEmpty()
	{
		titleText.text = string.Empty;
		detailText.text = string.Empty;
		infoPanel.SetActive(false);
	}

	/// <summary>
	/// 表示セット
	/// </summary>
	protected void SetUI(PresentData presentData)
	{
		if( presentData == null )
		{
			SetEmpty();
			return;
		}
		
		titleText.text = presentData.Title;
		detailText.text = presentData.Comment;
		
		infoPanel.SetActive(true);
	}

	/// <summary>
	/// 受け取るボタンのタップ
	/// </summary>
	public void GetButtonTapped()
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		// Without an argument, there is no present id to claim.
		if( presentArgument == null )
		{
			return;
		}
		
		// Taps made while a request is still running are ignored.
		if( requestCoroutine == null )
		{
			requestCoroutine = StartCoroutine(PresentGet());
		}
	}
	
	/// <summary>
	/// プレゼントを受け取る
	/// </summary>
	private IEnumerator PresentGet()
	{
		// Without a player id, no request is sent; the player is told to log in again and is taken
		// to the title scene.
		if( ! Singleton<DataManager>.Instance.PlayerId.HasValue )
		{
			using( NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow() )
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
			}
			requestCoroutine = null;
			StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			yield break;
		}
		
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		// The loading overlay covers the whole retried request and is stopped before any window
		// appears.
		IEnumerator presentRequest = Singleton<HTTPConnection>.Instance.RetryRequestPresentGet(Singleton<DataManager>.Instance.PlayerId.Value, presentArgument.PresentId, 62f);
		yield return StartCoroutine(presentRequest);
		Singleton<UIModalManager>.Instance.StopLoading();
		
		// The response is the value last yielded by the request enumerator.
		NLResponse<PresentGetResponse> presentGetResponse = presentRequest.Current as NLResponse<PresentGetResponse>;
		if( presentGetResponse.IsError )
		{
			using( NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow() )
			{
				yield return StartCoroutine(window.ShowApiErrorWindowEnumerator(presentGetResponse.ErrorCode, presentGetResponse.ResponseErrorCode, "Get"));
			}
			
			// A fatal error goes straight to the title scene. A data update error first runs
			// RecoveryAPIError, which can also send the player to the title.
			if( presentGetResponse.IsFatalError )
			{
				StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
				yield break;
			}
			if( HTTPConnection.IsDataUpdateError(presentGetResponse.ResponseErrorCode) )
			{
				IEnumerator recoveryApiRequest = Singleton<GameManager>.Instance.RecoveryAPIError(presentGetResponse.ResponseErrorCode, false);
				yield return StartCoroutine(recoveryApiRequest);
				RecoveryAPIErrorResponse raeResponse = recoveryApiRequest.Current as RecoveryAPIErrorResponse;
				if( raeResponse.ChangeTitleScene )
				{
					StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
					yield break;
				}
			}
			// In every other error case, the request slot is freed and the screen closes without
			// changing local data.
			requestCoroutine = null;
			Singleton<ContentsManager>.Instance.ReturnContents();
			yield break;
		}
		
		// The received items are applied and the present is removed from local data before the
		// summary is shown.
		Singleton<DataManager>.Instance.ReceivePresent(presentGetResponse.Data);
		Singleton<DataManager>.Instance.RemovePresent(presentArgument.PresentId);
		
		StringBuilder builder = new StringBuilder();
		builder.AppendLine("プレゼントを受け取りました。");
		builder.AppendLine();
		// Only nonzero categories are listed. For example, 50 diamonds and 3 units give two lines
		// under the heading.
		if( presentGetResponse.Data.PresentPoint > 0 )
		{
			builder.AppendLine(string.Format("ダイヤ {0}個", presentGetResponse.Data.PresentPoint));
		}
		if( presentGetResponse.Data.PresentMoney > 0 )
		{
			builder.AppendLine(string.Format("お金 {0}G", presentGetResponse.Data.PresentMoney));
		}
		if( presentGetResponse.Data.PresentFriendPoint > 0 )
		{
			builder.AppendLine(string.Format("フレンドポイント {0}P", presentGetResponse.Data.PresentFriendPoint));
		}
		if( presentGetResponse.Data.UnitList.Count > 0 )
		{
			builder.AppendLine(string.Format("スラマー {0}体", presentGetResponse.Data.UnitList.Count));
		}
		
		using( NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow() )
		{
			yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator(builder.ToString(), "OK"));
		}
		
		requestCoroutine = null;
		// The summary window has closed by this point, and only then does the screen return to the
		// previous content.
		Singleton<ContentsManager>.Instance.ReturnContents();
	}
}
