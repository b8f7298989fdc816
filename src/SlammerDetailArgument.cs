/// <summary>
/// スラマー詳細の引数
/// </summary>
public class SlammerDetailArgument : ContentsArgument
{
	public long? UnitUniqueId { get; set; }
	/// <summary>
	/// Both ids are nullable, so a caller can leave either unset.
	/// </summary>
	public int? UnitId { get; set; }
}
