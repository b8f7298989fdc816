/*
 * Carries the unique IDs of the units picked for sale; the list starts null.
 */
using System.Collections.Generic;

/// <summary>
/// 売却の引数
/// </summary>
public class SlammerSellArgument : ContentsArgument
{
	public List<long> SelectUnitList { get; set; }
}
