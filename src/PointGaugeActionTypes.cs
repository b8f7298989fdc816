public enum PointGaugeActionTypes
{
	/// <summary>
	/// Set to -1 so that NormalAttack is 0 and "no action" stays outside the valid range.
	/// </summary>
	None = -1,     // 無効
	
	NormalAttack,  // 通常攻撃
	BonusAttack,   // ボーナスアタック
	BigBonusAttack,// N超アタック
	SuperBonusAttack,// 超N超アタック
}
