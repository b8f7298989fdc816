namespace MasterDataDefine
{
	/// <summary>
	/// レアリティ (キャラクターマスタの rarity): 3 からレア、4 スーパーレア、5 以上ウルトラレアのロゴ
	/// </summary>
	public enum RarityType
	{
		Normal = 1,
		HighNormal = 2,
		Rare = 3,
		SuperRare = 4,
		UltraRare = 5,
	}
}
