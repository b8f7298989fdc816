// The game's screen argument SlammerDetailArgument (missing from the first commit), written from its callers: the owned unit (unique id) or the unit master id to show; handed back on close with the unit whose lock changed.

/// <summary>
/// スラマー詳細の引数
/// </summary>
public class SlammerDetailArgument : ContentsArgument
{
	public long? UnitUniqueId { get; set; }
	public int? UnitId { get; set; }
}
