/// <summary>
/// ガチャ詳細の引数
/// </summary>
public class GachaDetailArgument : ContentsArgument
{
	public int GachaId { get; set; }
}
