/*
 * Fills one list slot with a unit icon: UpdateItem lets the base node record the item number, then
 * sets up the icon, and Reset also empties it.
 */
using UnityEngine;

/// <summary>
/// ユニットアイコン一覧のノード (アイコン1つ)
/// </summary>
public class IconListNodeController : NodeController
{
	[SerializeField]
	private IconController icon;

	/// <summary>
	/// このノードのアイコン
	/// </summary>
	public IconController Icon { get { return icon; } }

	public void UpdateItem(int itemNo, UnitIconData data, IconTextTypes iconTextType)
	{
		base.UpdateItem(itemNo);
		icon.SetupIcon(data, iconTextType);
	}

	public override void Reset()
	{
		base.Reset();
		icon.SetEmpty();
	}
}
