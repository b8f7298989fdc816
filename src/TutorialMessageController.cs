// Game class missing from the first commit: the tutorial battle's message panel (TutorialManager.messageController); the tutorial issue fills in its messages.
using UnityEngine;

/// <summary>
/// チュートリアルメッセージコントローラ
/// </summary>
public class TutorialMessageController : MonoBehaviour
{
	private int messageNo = -1;

	/// <summary>
	/// 表示中のメッセージ番号 (なければ -1)
	/// </summary>
	public int MessageNo { get { return messageNo; } }

	public void ShowMessage(int messageNo)
	{
		this.messageNo = messageNo;
		gameObject.SetActive(true);
	}

	public void HideMessage()
	{
		messageNo = -1;
		gameObject.SetActive(false);
	}
}
