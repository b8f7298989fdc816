// The game's screen argument SlammerSellArgument (missing from the first commit), written from its callers: the units chosen for sale, kept over a re-sort.
using System.Collections.Generic;

/// <summary>
/// 売却の引数
/// </summary>
public class SlammerSellArgument : ContentsArgument
{
	public List<long> SelectUnitList { get; set; }
}
