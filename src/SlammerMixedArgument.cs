/*
 * Carries the mix screen's base unit, material unit IDs and scroll-bar value.
 */
using System.Collections.Generic;

/// <summary>
/// 合成の引数
/// </summary>
public class SlammerMixedArgument : ContentsArgument
{
	public long BaseUnitUniqueId { get; set; }
	public List<long> MaterialUnitList { get; set; }
	public float ScrollBarValue { get; set; }
}
