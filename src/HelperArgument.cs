// The game's screen argument HelperArgument (missing from the first commit), written from its callers: the chosen helper's leader unit.

/// <summary>
/// 助っ人のリーダーのスラマー詳細の引数
/// </summary>
public class HelperArgument : ContentsArgument
{
	public UnitCoreData LeaderUnit { get; set; }
}
