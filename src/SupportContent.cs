/*
 * Opens the device's mail client with a prepared support inquiry. The subject names the app, and
 * the body has blank sections for the user's text followed by fixed fields: user and player ids,
 * device model, operating system and app version.
 */
using System.Text;
using UnityEngine;

public class SupportContent : NLContents
{
		public override void ContentActive (ContentsArgument arg = null)
		{
				base.ContentActive (arg);
		}

		public override void ContentDeactive (ContentTypes nextContent)
		{
				base.ContentDeactive (nextContent);
		}

		public void SupportButtonTapped ()
		{
				var title = string.Format ("【{0}】お問い合わせ", "スラマス");
				//件名を入力してもらう
				StringBuilder sb = new StringBuilder ();
				sb.AppendLine ("【お問い合わせ内容】");
				sb.AppendLine ();
				sb.AppendLine ();
				sb.AppendLine ("【問題発生日時】");
				sb.AppendLine ();
				sb.AppendLine ();
				sb.AppendLine ("----- 下記は変更しないでください -----");
				sb.AppendLine ("【ユーザID】");
				// If PlayerId has no value, Nullable.ToString gives an empty string, leaving the
				// part after the slash blank.
				sb.AppendLine (string.Format ("{0}/{1}", 
				                              Singleton<DataManager>.Instance.UserId, 
				                              Singleton<DataManager>.Instance.PlayerId.ToString ()));
				sb.AppendLine ("【デバイス】");
				sb.AppendLine (SystemInfo.deviceModel);
				sb.AppendLine ("【プラットフォーム】");
				sb.AppendLine (SystemInfo.operatingSystem);
				sb.AppendLine ("【Appバージョン】");
				sb.AppendLine ("1.9");

				// Subject and body are percent-encoded so that line breaks, Japanese text and
				// reserved characters survive as mailto query parameters.
				string body = System.Uri.EscapeDataString (sb.ToString ());

				title = System.Uri.EscapeDataString (title);
				Application.OpenURL ("mailto:" + 
				                     Singleton<GameManager>.Instance.SupportMailAddress + 
				                     "?subject=" + title +
				                     "&body=" + body);
		}
}
