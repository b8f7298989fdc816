public enum SlammerStatusTypes
{
	/// <summary>
	/// Values are implicit. Inserting an entry anywhere but the end shifts every later number,
	/// which changes the meaning of any value already stored as an integer.
	/// </summary>
	HP,
	Attack,
	Heal,
	AttackAttribute,
	DefenceAttribute,
	DamageReduce,
	HPRegeneration,

	DropUpGenbu,
	DropUpByakko,
	DropUpSeiryu,
	DropUpSuzaku,
	DropUpExplosion,
	DropUpJammer,	
	CountHealing,
	AttackGaugeUp,
	DamageInvalid,		// ダメージ無効
	SkillDamageInvalid,	// スキルダメージ無効
	SlammerStatusInvalid,// 敵スラマーステータス無効
	AttackFixedValue,	// ダメージ固定化

	DropUpHeal,			// ドロップ率アップ（回復）
	BuffDoubleUp,		// バフ効果2倍化

	AttackOne,			// 攻撃アイテム残り数1化
	HealOne,			// 回復アイテム残り数1化

	DropSealedHeal,	    // 回復ドロップ封印
	DropSealedGenbu,	// 玄武ドロップ封印
	DropSealedByakko,	// 白虎ドロップ封印
	DropSealedSeiryu,	// 青龍ドロップ封印
	DropSealedSuzaku,	// 朱雀ドロップ封印
	
	AddGaugeRandomMember,// ゲージ増加（ランダムメンバー）

	BuffInvalid,		// バフ無効
	DebuffInvalid,		// デバフ無効
}
