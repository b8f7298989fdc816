// The game's screen argument QuestSchoolArgument (missing from the first commit), written from its callers: the area whose schools are listed.

/// <summary>
/// 学校選択の引数
/// </summary>
public class QuestSchoolArgument : ContentsArgument
{
	public int AreaId { get; set; }
}
