// The game's screen argument QuestListArgument (missing from the first commit), written from its callers: the chosen area, school, quest or event quest and helper, carried from the school list to the quest start.
using UnityEngine;

/// <summary>
/// クエスト選択・助っ人選択・出撃準備の引数
/// </summary>
public class QuestListArgument : ContentsArgument
{
	public int AreaId { get; set; }
	public int SchoolId { get; set; }
	public int? QuestId { get; set; }
	public int? EventQuestId { get; set; }
	public int? HelperId { get; set; }
	public int EventId { get; set; }
	public Sprite EventBannerImage { get; set; }
}
