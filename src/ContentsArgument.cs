// The game's screen argument base ContentsArgument (missing from the first commit), written from its callers: what one screen hands another through ContentsManager.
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
