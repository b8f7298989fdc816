using System.Collections.Generic;

/// <summary>
/// 進化ベース選択コンテンツ
/// The owned units as SlammerListContent shows them; units with no evolution are greyed out
/// (UnitIconData.SetIconDisable). A tap opens EvolutionContent on the unit, a long press its detail.
/// </summary>
public class EvolutionBaseSelectContent : SlammerListContent
{
	/// <summary>
	/// リストの選択イベント (進化画面へ)
	/// </summary>
	protected override void selectedIcon(long uniqueId)
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		SlammerEvolutionArgument arg = new SlammerEvolutionArgument();
		arg.BaseUnitUniqueId = uniqueId;
		arg.MaterialList = new List<int>();
		arg.Sender = ContentType;
		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.Evolution, arg);
	}
}
