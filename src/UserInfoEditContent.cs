/*
 * Lets the player change their nickname. OkButtonTapped starts UserInfoUpdate only when none is
 * running, so repeated taps send no duplicate requests. Each non-fatal path clears
 * requestCoroutine so another attempt can follow. The coroutine trims and cleans the input and
 * rejects empty names or names failing IsSurrogate with a message. It then sends the update behind
 * a loading overlay. On success it stores the name locally, confirms, clears the field and
 * refreshes the current-name label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UserInfoEditContent : NLContents
{
		[SerializeField]
		InputField nameInputField;
		[SerializeField]
		Text oldNameText;

		private Coroutine requestCoroutine = null;
				
		public override void ContentActive (ContentsArgument arg = null)
		{
				base.ContentActive (arg);

				oldNameText.text = string.Format ("現在の名前: <color=yellow>{0}</color>", Singleton<DataManager>.Instance.NickName);
		}

		public override void ContentDeactive (ContentTypes nextContent)
		{
				if (requestCoroutine != null) {
						StopCoroutine (requestCoroutine);
				}
				// Cleared even after stopping, so the next tap can start a new request.
				requestCoroutine = null;

				base.ContentDeactive (nextContent);
		}

		IEnumerator UserInfoUpdate ()
		{
				if (Singleton<DataManager>.Instance.PlayerId.HasValue == false) {
						using (var window = Singleton<UIModalManager>.Instance.CreateModalWindow ()) {
								yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator ("\n再ログインが必要です。\nタイトル画面へ戻ります。", "OK"));
						}
						StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
						requestCoroutine = null;
						yield break; //処理終了
				}

				string nickName = nameInputField.text.Trim ();
				nickName = Utility.ReplaceIllegalCharacters (nickName);
				// The cleaned name is written back so the user sees what will be checked and sent,
				// even if it is rejected.
				nameInputField.text = nickName;

				//名前の入力チェックを行う
				if (string.IsNullOrEmpty (nickName)) {
						//エラーメッセージを出力する
						using (var window = Singleton<UIModalManager>.Instance.CreateModalWindow ()) {
								yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator ("\n名前が入力されていません。\n", "OK"));
						}
						requestCoroutine = null;
						yield break;
				}

				if (nickName.IsSurrogate ()) {
						//エラーメッセージを出力する
						using (var window = Singleton<UIModalManager>.Instance.CreateModalWindow ()) {
								yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator ("\n特殊文字は使用できません。\n", "OK"));
						}
						requestCoroutine = null;
						yield break;
				}

				Singleton<UIModalManager>.Instance.StartLoadingAlpha ();

				var userUpdateRequest = 
						Singleton<HTTPConnection>.Instance.RetryRequestUserUpdate (
								Singleton<DataManager>.Instance.PlayerId.Value, nickName, string.Empty, 62f);
				yield return StartCoroutine (userUpdateRequest);

				Singleton<UIModalManager>.Instance.StopLoading ();

				var userUpdateResponse = userUpdateRequest.Current as NLResponse<UserUpdateResponse>;

				if (userUpdateResponse.IsError) {
						using (var window = Singleton<UIModalManager>.Instance.CreateModalWindow ()) {
								yield return StartCoroutine (window.ShowApiErrorWindowEnumerator (
					userUpdateResponse.ErrorCode,
					userUpdateResponse.ResponseErrorCode,
					"UserEdit"));
						}
						if (userUpdateResponse.IsFatalError) {
								//致命的なエラーのはタイトルへ戻る
								StartCoroutine (Singleton<GameManager>.Instance.ChangeScene ("Title"));
								yield break;
						} 
			requestCoroutine = null;
						yield break; //エラー時は更新しない
				}

				//ニックネームを更新する
				Singleton<DataManager>.Instance.SetNickName (nickName);

				//変更完了メッセージを出力する
				using (var window = Singleton<UIModalManager>.Instance.CreateModalWindow ()) {
						yield return StartCoroutine (window.ShowSingleButtonWindowEnumerator ("\n名前を変更しました。\n", "OK"));
				}
				nameInputField.text = string.Empty;
				oldNameText.text = string.Format ("現在の名前: <color=yellow>{0}</color>", Singleton<DataManager>.Instance.NickName);

				requestCoroutine = null;
		}

		public void OkButtonTapped ()
		{
				Singleton<NLSoundManager>.Instance.SEButtonPlay ();
				// Taps while a request or message window is in progress are ignored.
				if (requestCoroutine == null) {
						requestCoroutine = StartCoroutine (UserInfoUpdate ());
				}
		}
}
