/// <summary>
/// 合成結果の引数
/// </summary>
public class SlammerMixedResultArgument : ContentsArgument
{
	public long BaseUnitUniqueId { get; set; }
	/// <summary>
	/// A plain int code; this class puts no range on it.
	/// </summary>
	public int ResultType { get; set; }
	public bool IsLevelup { get; set; }
}
