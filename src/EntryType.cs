// Game enum missing from the first commit: how a character entered the roster (UnitCharacterData.entry_type, read by BattleResultController).
/// <summary>
/// キャラクターの登場区分
/// </summary>
public enum EntryType
{
	Basic,		// 基本
	Promotion,	// プロモーション
	Normal,		// 通常
}
