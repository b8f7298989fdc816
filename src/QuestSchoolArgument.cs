/// <summary>
/// 学校選択の引数
/// </summary>
public class QuestSchoolArgument : ContentsArgument
{
	public int AreaId { get; set; }
}
