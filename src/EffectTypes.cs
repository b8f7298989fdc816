/// <summary>
/// 効果スラマーの反転に必要な回数
/// Like every other coin, one hit flips them.
/// </summary>
public static class EffectTypes
{
	public const int Decay = 1;		// デカイ
	public const int DopingHp = 1;	// HPドーピング
}
