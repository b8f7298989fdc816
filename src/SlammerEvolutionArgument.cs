// The game's screen argument SlammerEvolutionArgument (missing from the first commit), written from its callers: the base unit, the evolved unit and the materials' character ids.
using System.Collections.Generic;

/// <summary>
/// 進化の引数
/// </summary>
public class SlammerEvolutionArgument : ContentsArgument
{
	public long BaseUnitUniqueId { get; set; }
	public int BaseUnitCharacterId { get; set; }
	public long EvolutionUnitUniqueId { get; set; }
	public List<int> MaterialList { get; set; }
}
