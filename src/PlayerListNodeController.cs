using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A PlayerListContent row: one player (friend, request or helper) with name, level, time since the
/// last login and the leader unit lent. Id holds the player id (null on an empty row), which the
/// screen's selection handler reads; the leader's icon reports taps and long presses with that id.
/// </summary>
public class PlayerListNodeController : NodeController
{
	[SerializeField]
	private Text nameText;
	[SerializeField]
	private Text levelText;
	[SerializeField]
	private Text loginText;
	[SerializeField]
	private Text leaderText;

	public int? Id;

	private Action<int> iconTap;
	private Action<int> iconLongPress;

	public override void Reset()
	{
		base.Reset();

		Id = null;
		iconTap = null;
		iconLongPress = null;
		Clear();
	}

	public void UpdateItem(int rowCount, PlayerListNodeData data, Action<int> iconTapDelegate, Action<int> iconLongPressDelegate)
	{
		base.UpdateItem(rowCount);

		iconTap = iconTapDelegate;
		iconLongPress = iconLongPressDelegate;
		if (data == null)
		{
			Id = null;
			Clear();
			return;
		}

		Id = data.Id;
		nameText.text = data.NickName;
		levelText.text = string.Format("Lv.{0}", data.PlayerLevel);
		loginText.text = Utility.GetElapsedTimeString(data.ElapsedTime);
		UnitCoreData leader = data.LeaderUnit;
		if (leader == null)
		{
			leaderText.text = "";
		}
		else if (leader.UnitCharacter != null)
		{
			leaderText.text = string.Format("{0} Lv.{1}", leader.UnitCharacter.CharacterParam.name, leader.Level);
		}
		else
		{
			leaderText.text = string.Format("Lv.{0}", leader.Level);
		}
	}

	/// <summary>The leader's icon.</summary>
	public void IconTapped()
	{
		if (Id.HasValue && iconTap != null)
		{
			iconTap(Id.Value);
		}
	}

	public void IconLongPressed()
	{
		if (Id.HasValue && iconLongPress != null)
		{
			iconLongPress(Id.Value);
		}
	}

	private void Clear()
	{
		nameText.text = "";
		levelText.text = "";
		loginText.text = "";
		leaderText.text = "";
	}
}
