/// <summary>
/// ガチャ開封演出の引数
/// </summary>
public class GachaOpenEffectArgument : ContentsArgument
{
	public long UnitUniqueId { get; set; }
}
