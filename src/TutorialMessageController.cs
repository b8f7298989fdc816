using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チュートリアルメッセージコントローラ
/// TutorialManager shows a message by its number while it waits, and hides the panel before the player acts; the
/// panel's skip button (TutorialManager.MessageSkipTapped) is what a tap advances.
/// </summary>
public class TutorialMessageController : MonoBehaviour
{
	// メッセージ表示テキスト
	[SerializeField]
	private Text messageText = null;

	// メッセージ (番号順: TutorialManager がその場面で表示する番号)
	private static readonly string[] messages = {
		// 0-2: 最初の発射
		"ここがバトルの舞台よ！",
		"スラマーを盤面に打ち込んでコインをひっくり返すと、仲間のゲージが溜まるの",
		"光っている場所をタップして、スラマーを発射してみて！",
		// 3-4: コイン
		"コインが増えたわ！ひっくり返したコインの数だけゲージが溜まるのよ",
		"次の仲間の番よ。もう一度、光っている場所をタップして！",
		// 5: 弱点図鑑
		"コインには属性があるの。敵の弱点の属性で攻撃すると大ダメージよ！",
		// 6: 敵へ攻撃
		"溜まったゲージで一斉攻撃よ！",
		// 7: 連続発射
		"仲間は順番にスラマーを発射するわ。4人の連続攻撃を見てて！",
		// 8: 回復
		"敵の攻撃でHPが減ったわね。回復コインをひっくり返してHPを回復しましょう！",
		// 9-12: 口寄せポイント (スキル)
		"ゲージが満タンになった仲間はスキルが使えるの",
		"スキルは敵に大ダメージを与えたりする強力な技よ",
		"助っ人のゲージが満タンになっているわね",
		"助っ人のアイコンをスワイプしてスキルを発動して！",
		// 13: 撃破
		"やったわね！",
		// 14-16: フィーバー
		"フィーバーゲージが満タンになるとフィーバータイムが始められるの",
		"フィーバー中は盤面をタップするだけでコインをひっくり返せるわ。ゲージを満タンにしてあげる！",
		"とどめよ！",
		// 17-19: ボスとスロット
		"ボスの登場よ！ここでスロットの使い方を教えるわ",
		"ランプが点くとスロットを回せるの。揃った絵柄で特別な効果が発動するのよ",
		"ランプを点けてあげる！スロットレバーをタップして！",
		// 20: スロット後
		"スロットの効果が発動したわ！",
	};

	private int messageNo = -1;

	/// <summary>
	/// 表示中のメッセージ番号 (なければ -1)
	/// </summary>
	public int MessageNo { get { return messageNo; } }

	/// <summary>
	/// メッセージ表示 (an unknown number shows an empty panel)
	/// </summary>
	public void ShowMessage(int messageNo)
	{
		this.messageNo = messageNo;
		messageText.text = (messageNo >= 0 && messageNo < messages.Length) ? messages[messageNo] : string.Empty;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// メッセージ非表示
	/// </summary>
	public void HideMessage()
	{
		messageNo = -1;
		messageText.text = string.Empty;
		gameObject.SetActive(false);
	}
}
