using System;

/// <summary>
/// クエスト一覧の1行 (ストーリー・イベント共通)
/// Index places the row (0 is the first), Id is the quest id the screen reads back from the selected
/// node (a story quest's or an event quest's), the rest is what the row shows.
/// </summary>
[Serializable]
public class QuestIndentListNodeData
{
	public int Index;
	public int Id;
	public string Title;
	public int NeedStamina;
	public bool IsClear;
	public QuestAchievementTypes Achievement;

	public QuestIndentListNodeData(int index, int id, string title, int needStamina, bool isClear, QuestAchievementTypes achievement)
	{
		this.Index = index;
		this.Id = id;
		this.Title = title;
		this.NeedStamina = needStamina;
		this.IsClear = isClear;
		this.Achievement = achievement;
	}
}
