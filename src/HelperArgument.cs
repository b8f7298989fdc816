/// <summary>
/// 助っ人のリーダーのスラマー詳細の引数
/// </summary>
public class HelperArgument : ContentsArgument
{
	public UnitCoreData LeaderUnit { get; set; }
}
