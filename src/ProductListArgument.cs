// The game's screen argument ProductListArgument (missing from the first commit), written from its callers: the buyer's age category (0: up to 5000 a month, 1: up to 20000, other: no cap).

/// <summary>
/// ダイヤ購入の引数
/// </summary>
public class ProductListArgument : ContentsArgument
{
	public int AgeCategory { get; set; }
}
