/// <summary>
/// ダイヤ購入の引数
/// </summary>
public class ProductListArgument : ContentsArgument
{
	public int AgeCategory { get; set; }
}
