// The game's screen argument SlammerMixedResultArgument (missing from the first commit), written from its callers: the merged unit, the bonus (1: x1.5, 2: x2) and whether it levelled up.

/// <summary>
/// 合成結果の引数
/// </summary>
public class SlammerMixedResultArgument : ContentsArgument
{
	public long BaseUnitUniqueId { get; set; }
	public int ResultType { get; set; }
	public bool IsLevelup { get; set; }
}
