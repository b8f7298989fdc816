public enum SortTypes
{
	/// <summary>
	/// Implicit values from 0. Append new sort orders at the end to keep existing numbers valid.
	/// </summary>
	Attribute,			// 属性順
	Level,				// レベル順
	Rare,				// レア順
	Hp,					// HP順
	Attack,				// 攻撃順
	Heal,				// 回復順
	Ambition,			// 野心順
	Type,				// 種族順
	Number,				// 図鑑番号順
}
