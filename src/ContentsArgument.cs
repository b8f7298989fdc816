/// <summary>
/// コンテンツ引数の基底クラス
/// </summary>
public class ContentsArgument
{
	/// <summary>
	/// 引数を作ったコンテンツ
	/// </summary>
	public ContentTypes Sender { get; set; }
}
