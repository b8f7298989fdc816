/*
 * Carries the area, school, quest, event quest, helper and event ids, plus an event banner sprite,
 * as a ContentsArgument.
 */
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
