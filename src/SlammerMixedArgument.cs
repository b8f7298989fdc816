// The game's screen argument SlammerMixedArgument (missing from the first commit), written from its callers: the base unit, the chosen materials and where the material list was scrolled.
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
