// The game's screen argument PresentListArgument (missing from the first commit), written from its callers: the present to show.

/// <summary>
/// プレゼント詳細の引数
/// </summary>
public class PresentListArgument : ContentsArgument
{
	public int PresentId { get; set; }
}
