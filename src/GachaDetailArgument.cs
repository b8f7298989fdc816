// The game's screen argument GachaDetailArgument (missing from the first commit), written from its callers: the gacha to show.

/// <summary>
/// ガチャ詳細の引数
/// </summary>
public class GachaDetailArgument : ContentsArgument
{
	public int GachaId { get; set; }
}
