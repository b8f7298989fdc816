// The game's screen argument GachaOpenEffectArgument (missing from the first commit), written from its callers: the new unit revealed.

/// <summary>
/// ガチャ開封演出の引数
/// </summary>
public class GachaOpenEffectArgument : ContentsArgument
{
	public long UnitUniqueId { get; set; }
}
