using System;

/// <summary>
/// プレゼント一覧の1行
/// Index places the row in the list (0 is the first), Id is the present id the screen reads back from
/// the selected node; Title, ItemText (what the present gives) and DateText are shown.
/// </summary>
[Serializable]
public class PresentPageListNodeData
{
	public int Index;
	public int Id;
	public string Title;
	public string ItemText;
	public string DateText;

	public PresentPageListNodeData(int index, int id, string title, string itemText, string dateText)
	{
		this.Index = index;
		this.Id = id;
		this.Title = title;
		this.ItemText = itemText;
		this.DateText = dateText;
	}
}
