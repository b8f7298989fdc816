/*
 * Fetches a transfer password from the server and shows it each time the content opens. Activation
 * shows a placeholder, stops any earlier request and starts PasswordRequest, and deactivation
 * stops it. Without a player id, the coroutine tells the user and returns to the title scene.
 * Otherwise it shows a loading overlay around the retrying request. On error it shows the API
 * error window, then either returns to the title on a fatal error or shows a failure message.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TransferPasswordContent : NLContents
{
		[SerializeField]
		Text passwordText;

		private Coroutine requestCoroutine = null;

		//引き継ぎコードのリクエスト
		public override void ContentActive (ContentsArgument arg = null)
		{
				base.ContentActive (arg);

				passwordText.text = string.Format ("取得中・・・");
				// Stopping the earlier run keeps two requests from writing to passwordText.
				if (requestCoroutine != null) {
						StopCoroutine (requestCoroutine);
				}
				requestCoroutine = StartCoroutine (PasswordRequest ());
		}

		public override void ContentDeactive (ContentTypes nextContent)
		{
				if (requestCoroutine != null) {
						StopCoroutine (requestCoroutine);
				}

				base.ContentDeactive (nextContent);
		}

		IEnumerator PasswordRequest ()
		{
				if (Singleton<DataManager>.Instance.PlayerId.HasValue == false) {
						using (var window = Singleton<UIModalManager>.Instance.CreateModalWindow ()) {
								yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator ("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
						}
						StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
						requestCoroutine = null;
						yield break; //処理終了
				}

				Singleton<UIModalManager>.Instance.StartLoadingAlpha ();

				var passwordRequest = 
						Singleton<HTTPConnection>.Instance.RetryRequestTransferPassword (
								Singleton<DataManager>.Instance.PlayerId.Value, 62f);
				yield return StartCoroutine (passwordRequest);

				Singleton<UIModalManager>.Instance.StopLoading ();

				// After the request coroutine finishes, its last yielded value is read as the
				// typed response.
				var transferPasswordResponse = passwordRequest.Current as NLResponse<TransferPasswordResponse>;

				if (transferPasswordResponse.IsError) {
						using (var window = Singleton<UIModalManager>.Instance.CreateModalWindow ()) {
								yield return StartCoroutine (window.ShowApiErrorWindowEnumerator (
										transferPasswordResponse.ErrorCode,
										transferPasswordResponse.ResponseErrorCode,
										"Password"));
						}
						if (transferPasswordResponse.IsFatalError) {
								//致命的なエラーのはタイトルへ戻る
								StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
								yield break;
						} 
						// Non-fatal errors leave a failure message instead of the placeholder.
						passwordText.text = string.Format ("パスワード取得できませんでした");
						requestCoroutine = null;
						yield break; //エラー時は更新しない
				}
				
				passwordText.text = transferPasswordResponse.Data.Password;
				requestCoroutine = null;
		}
}
