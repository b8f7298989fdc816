using System;

/// <summary>
/// One row of a ListContent: Index places it in the list (0 is the first row), Id is what the screen
/// reads back from the selected node, Title is the row's text.
/// </summary>
[Serializable]
public class ListNodeData
{
	public int Index;
	public int Id;
	public string Title;

	public ListNodeData(int index, int id, string title)
	{
		this.Index = index;
		this.Id = id;
		this.Title = title;
	}
}
