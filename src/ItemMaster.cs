/// <summary>
/// アイテムマスタ
/// This game ships no item master (there are no accessories), so no id names an item.
/// </summary>
public class ItemMaster
{
	/// <summary>
	/// IDのアイテム (無ければ null)
	/// </summary>
	public static ItemMaster GetItemById(int id)
	{
		return null;
	}

	/// <summary>
	/// 装備品か
	/// </summary>
	public bool IsEquipment()
	{
		return false;
	}

	/// <summary>
	/// アイコンのアセットパス
	/// </summary>
	public string GetIconAssetPath()
	{
		return string.Empty;
	}
}
