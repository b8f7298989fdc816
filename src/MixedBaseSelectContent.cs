using System.Collections.Generic;

/// <summary>
/// 合体ベース選択コンテンツ
/// The owned units as SlammerListContent shows them; units already at their level limit are greyed
/// out (UnitIconData.SetIconDisable). A tap opens MixedContent with the unit as the base and no
/// materials, a long press its detail.
/// </summary>
public class MixedBaseSelectContent : SlammerListContent
{
	/// <summary>
	/// リストの選択イベント (合体画面へ)
	/// </summary>
	protected override void selectedIcon(long uniqueId)
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		SlammerMixedArgument arg = new SlammerMixedArgument();
		arg.BaseUnitUniqueId = uniqueId;
		arg.MaterialUnitList = new List<long>();
		// 素材選択のリストは先頭から
		arg.ScrollBarValue = 1f;
		arg.Sender = ContentType;
		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.Mixed, arg);
	}
}
