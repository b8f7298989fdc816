/// <summary>
/// プレゼント詳細の引数
/// </summary>
public class PresentListArgument : ContentsArgument
{
	public int PresentId { get; set; }
}
