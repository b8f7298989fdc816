public enum SlammerEnchantTypes
{
	/// <summary>
	/// Implicit values from 0. The three poison entries do not share numbers with PoisonTypes,
	/// where Level1 is 1.
	/// </summary>
	Poison_Lv1,   // 毒Lv1
	Poison_Lv2,   // 毒Lv2
	Poison_Lv3,   // 毒Lv3
	Paralysis,    // 麻痺
	Stun,         // 爆発
}
