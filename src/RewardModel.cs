// Game class missing from the first commit: one drop reward of a quest result (QuestResultResponse.RewardModelList, shown by BattleResultController).
/// <summary>
/// ドロップ報酬のモデル
/// </summary>
public class RewardModel
{
	public string assetPath;	// 画像のアセットパス
	public int Count;			// 個数
}
