/// <summary>
/// キャラクターの登場区分
/// </summary>
public enum EntryType
{
	Basic,		// 基本
	Promotion,	// プロモーション
	Normal,		// 通常
}
