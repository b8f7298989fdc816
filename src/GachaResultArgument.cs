using System.Collections.Generic;

/// <summary>
/// ガチャ結果の引数
/// </summary>
public class GachaResultArgument : ContentsArgument
{
	/// <summary>
	/// 演出の種類 (gacha_play の effect_type)
	/// </summary>
	public enum GachaType
	{
		Normal = 0,
		DoubleRare = 1,
	}

	public int GachaId { get; set; }
	public List<long> UnitUniqueIdList { get; set; }
	public List<long> NewGetUnitList { get; set; }
	public GachaType EffectType { get; set; }
	public bool IsDiaGacha { get; set; }
}
