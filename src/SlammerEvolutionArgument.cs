/*
 * Carries an evolution screen's base unit, base character, evolution target and material IDs as
 * settable properties.
 */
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
