/// <summary>
/// ドロップ報酬のモデル
/// </summary>
public class RewardModel
{
	public string assetPath;	// 画像のアセットパス
	public int Count;			// 個数
}
