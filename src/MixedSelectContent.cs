/*
 * Lets the player pick up to maxSelectCount material units for a base unit and shows the total
 * gold, the total experience and the levels before and after. ContentActive loads the icon list
 * and re-selects the ids carried in SlammerMixedArgument. Taps then add or remove entries in
 * selectedDataList, and each entry's SelectNumber is kept as a 1-based sequence. Every change to
 * the selection is followed by SetBottomPanel, and reaching or leaving the limit flips SelectOver
 * on every listed icon. Confirming or re-sorting writes the selection back into mixedArgument
 * before the screen is left or reloaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 合体スラマー選択画面コンテンツ
/// </summary>
public class MixedSelectContent : NLContents
{
	[SerializeField]
	private IconListContent listContent;	// リストコンテンツ
	[SerializeField]
	private Text totalPriceText;			// ゴールド表示
	[SerializeField]
	private Text totalExpText;				// 経験値表示
	[SerializeField]
	private Text levelBeforeText;			// 現在のレベル
	[SerializeField]
	private Text levelAfterText;			// 合体後のレベル
	[SerializeField]
	private Text orderText;					// ソート表示
	[SerializeField]
	private SlammerSortWindow sortWindow;	// ソートウィンドウ

	private SlammerMixedArgument mixedArgument = null;		// 引数
	private UnitData baseUnit = null;						// ベーススラマー
	/// <summary>
	/// With the value 10, the tenth pick marks every icon SelectOver, and dropping back to nine
	/// picks clears it.
	/// </summary>
	private int maxSelectCount = 10;						// 選択数の上限
	/// <summary>
	/// Icon data for the candidate units, fetched with the current material list and base unit id.
	/// </summary>
	private List<UnitIconData> listData = new List<UnitIconData>();			// 表示リストのデータ
	/// <summary>
	/// Kept in pick order, so the entry at index i holds SelectNumber i + 1.
	/// </summary>
	private List<UnitIconData> selectedDataList = new List<UnitIconData>();	// リストで選択されているデータ

	/// <summary>
	/// コンテンツ表示
	/// </summary>	
	/// <param name="arg">引数</param>
	public override void ContentActive(ContentsArgument arg = null )
	{
		base.ContentActive(arg);
		
		if( arg is SlammerMixedArgument )
		{
			mixedArgument = (SlammerMixedArgument)arg;
			listData = Singleton<DataManager>.Instance.GetUnitIconListWithSelect(contentType, mixedArgument.MaterialUnitList, mixedArgument.BaseUnitUniqueId);
			// True only when the list is empty even though the player owns units, as opposed to
			// owning none at all.
			bool noDataFlag = listData.Count == 0 && Singleton<DataManager>.Instance.GetUnitCount() > 0;
			baseUnit = Singleton<DataManager>.Instance.GetUnitDataOfId(mixedArgument.BaseUnitUniqueId);
			selectedDataList.Clear();
			// An id is skipped if it has no icon or if SetIconDisable reports its icon as
			// disabled. Restoring stops once the limit is reached, so any surplus ids are dropped.
			foreach(long unitId in mixedArgument.MaterialUnitList)
			{
				UnitIconData iconData = listData.Find( x => x.Unit.UnitUniqueID == unitId );
				if( iconData != null && ! iconData.SetIconDisable(contentType) )
				{
					iconData.SelectNumber = selectedDataList.Count + 1;
					selectedDataList.Add(iconData);
					if( selectedDataList.Count == maxSelectCount )
					{
						SetSelectOver(true);
						break;
					}
				}
			}
			
			SetBottomPanel();
			
			orderText.text = Utility.GetSortString(Singleton<DataManager>.Instance.SortType);
			
			// Wires up the tap and long-press handlers and passes along the scroll value stored in
			// the argument.
			listContent.Active(listData, contentType, new IconListContent.OnIconSelected(selectedIcon), new IconListContent.OnIconLongPressed(longPressIcon), noDataFlag, mixedArgument.ScrollBarValue, 200f);
			listContent.SetCountText(Singleton<DataManager>.Instance.GetUnitCount(), Singleton<DataManager>.Instance.MaxUnitCount);
		}
	}

	/// <summary>
	/// コンテンツ非表示
	/// </summary>
	/// <param name="nextContent">移行先のコンテンツタイプ</param>
	public override void ContentDeactive(ContentTypes nextContent)
	{
		mixedArgument = null;
		baseUnit = null;
		// Selections are cleared so that the next activation rebuilds them from the argument
		// alone.
		selectedDataList.Clear();
		listContent.Deactive();
		
		base.ContentDeactive(nextContent);
	}

	/// <summary>
	/// 他のコンテンツからのデータを受け取りたい場合に呼ぶ
	/// </summary>
	/// <param name="arg">引数</param>
	public override void ContentCooperation(ContentsArgument arg = null)
	{
		base.ContentCooperation(arg);
		
		if( arg is SlammerDetailArgument )
		{
			// スラマー詳細からのデータ
			SlammerDetailArgument param = (SlammerDetailArgument)arg;
			if( param.UnitUniqueId != null )
			{
				// Only the unit reported back by the detail screen is re-checked.
				UnitIconData iconData = listData.Find( x => x.Unit.UnitUniqueID == param.UnitUniqueId.Value );
				if( iconData != null )
				{
					// The unit's disabled state is recomputed. A unit that has become disabled is
					// deselected first, so it cannot stay in the material set.
					bool disableIcon = iconData.SetIconDisable(contentType);
					if( disableIcon )
					{
						if( iconData.SelectNumber != null )
						{
							// 選択しているものがあれば選択解除
							RemoveSelectIcon(iconData);
						}
					}
					iconData.Disable = disableIcon;
					// Marks the icon as changed after its Disable flag is rewritten.
					iconData.IsUpdate = true;
				}
			}
		}
	}

	/// <summary>
	/// モーダルにしたコンテンツに表示されていたコンテンツの引数を返す
	/// </summary>
	public override ContentsArgument ReturnContentsArgument()
	{
		return mixedArgument;
	}

	// ボタンタップ

	/// <summary>
	/// リストの選択イベント
	/// </summary>
	protected virtual void selectedIcon( long uniqueId )
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		// Tapping a selected unit removes it. An unselected unit is appended with the next number
		// if there is room. When the list is full, iconData stays null and RemoveSelectIcon
		// returns at once, so the tap only plays the sound.
		UnitIconData iconData = selectedDataList.Find( x => x.Unit.UnitUniqueID == uniqueId );
		if( iconData == null && selectedDataList.Count < maxSelectCount )
		{
			iconData = listData.Find( x => x.Unit.UnitUniqueID == uniqueId );
			if( iconData != null )
			{
				iconData.SelectNumber = selectedDataList.Count + 1;
				selectedDataList.Add(iconData);
				if( selectedDataList.Count == maxSelectCount )
				{
					SetSelectOver(true);
				}
				SetBottomPanel();
			}
		}
		else
		{
			RemoveSelectIcon(iconData);
		}
	}

	/// <summary>
	/// リストの長押しイベント(スラマー詳細へ移動)
	/// </summary>
	protected virtual void longPressIcon( long uniqueId )
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		ShowDetail(uniqueId);
	}

	/// <summary>
	/// スラマー詳細
	/// </summary>
	/// <param name="uniqueId">スラマーのユニークID</param>
	protected void ShowDetail( long uniqueId )
	{
		SlammerDetailArgument param = new SlammerDetailArgument();
		
		param.UnitUniqueId = uniqueId;
		param.UnitId = null;
		param.Sender = ContentType;
		
		Singleton<ContentsManager>.Instance.ShowModalContents(ContentTypes.SlammerDetail, param);
	}
	
	/// <summary>
	/// 下部パネルの表示をセットする
	/// </summary>
	protected void SetBottomPanel()
	{
		int totalExp = 0;
		int totalPrice = 0;
		// -1 is used when there is no base unit. Otherwise GetGainExp on each material receives
		// the base unit's attribute.
		int attr = baseUnit == null ? -1 : baseUnit.UnitCharacter.CharacterParam.attribute;
		foreach(UnitIconData data in selectedDataList)
		{
			totalExp += data.Unit.GetGainExp( attr );
			totalPrice += data.Unit.GetMixedMoney();
		}
		
		if( baseUnit != null )
		{
			// AttainedLevel gives the level reached after adding the summed experience. At or
			// above level_max, the text reads "MAX".
			int levelAfter = baseUnit.AttainedLevel( totalExp );
			levelBeforeText.text = baseUnit.IsLevelMax() ? "MAX" : baseUnit.Level.ToString();
			levelAfterText.text = levelAfter >= baseUnit.UnitCharacter.CharacterParam.level_max ? "MAX" : levelAfter.ToString();
		}
		else
		{
			levelBeforeText.text = string.Empty;
			levelAfterText.text = string.Empty;
		}
		
		totalPriceText.text = totalPrice.ToString();
		totalExpText.text = totalExp.ToString();
	}
	
	/// <summary>
	/// 選択上限表示に変更
	/// </summary>
	/// <param name="isOver">選択上限か</param>
	protected void SetSelectOver(bool isOver)
	{
		foreach( UnitIconData data in listData )
		{
			data.SelectOver = isOver;
		}
	}
	
	/// <summary>
	/// 選択解除
	/// </summary>
	/// <param name="data">解除するアイコンデータ</param>
	protected void RemoveSelectIcon( UnitIconData data )
	{
		if( data == null )
		{
			return;
		}
		
		// The number is cleared before removal. If the item was not in the list, nothing else
		// changes.
		data.SelectNumber = null;
		if( selectedDataList.Remove(data) )
		{
			// Only the step down from full, 10 picks to 9, lifts the limit state.
			if( selectedDataList.Count == maxSelectCount - 1 )
			{
				SetSelectOver(false);
			}
			
			// The remaining items are renumbered 1..n in the order set by CompareBySelectNumber.
			// Removing the second of three picks therefore leaves the numbers 1 and 2.
			selectedDataList.Sort(UnitIconData.CompareBySelectNumber);
			int count = 1;
			foreach(UnitIconData iconData in selectedDataList)
			{
				iconData.SelectNumber = count;
				++count;
			}
			
			SetBottomPanel();
		}
	}

	/// <summary>
	/// ソートウィンドウを閉じた後の処理
	/// </summary>
	/// <param name="isChange">DataManager.SortTypeが変更されたか</param>
	protected void CloseSortWindow( bool isChange )
	{
		// Nothing happens when the sort type did not change.
		if( ! isChange )
		{
			return;
		}
		
		// The current selection is packed into the argument so the reloaded screen re-selects the
		// same units.
		List<long> materialUnitList = new List<long>();
		foreach( UnitIconData data in selectedDataList )
		{
			materialUnitList.Add(data.Unit.UnitUniqueID);
		}
		
		if( mixedArgument == null )
		{
			mixedArgument = new SlammerMixedArgument();
		}
		if( baseUnit != null )
		{
			mixedArgument.BaseUnitUniqueId = baseUnit.UnitUniqueID;
		}
		mixedArgument.MaterialUnitList = materialUnitList;
		mixedArgument.Sender = ContentType;
		// Unlike the confirm path, the stored scroll value is set to 1 rather than to the current
		// position.
		mixedArgument.ScrollBarValue = 1;
		
		// Shows this same content again with the argument, so the list is rebuilt in the new
		// order.
		Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.MixedSelect, mixedArgument, true);
	}

	/// <summary>
	/// 並び順ボタンのタップ
	/// </summary>
	public void OrderButtonTapped()
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		sortWindow.ShowWindow(CloseSortWindow);
	}

	/// <summary>
	/// リセットボタンのタップ
	/// </summary>
	public void ResetButtonTapped()
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		// Clears the number on every selected icon, empties the list, recomputes the totals and
		// lifts the limit state.
		foreach( UnitIconData data in selectedDataList )
		{
			data.SelectNumber = null;
		}
		selectedDataList.Clear();
		SetBottomPanel();
		SetSelectOver(false);
	}

	/// <summary>
	/// 決定ボタンのタップ
	/// </summary>
	public void ConfirmButtonTapped()
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();
		List<long> materialUnitList = new List<long>();
		foreach( UnitIconData data in selectedDataList )
		{
			materialUnitList.Add(data.Unit.UnitUniqueID);
		}
		
		if( mixedArgument == null )
		{
			mixedArgument = new SlammerMixedArgument();
		}
		if( baseUnit != null )
		{
			mixedArgument.BaseUnitUniqueId = baseUnit.UnitUniqueID;
		}
		mixedArgument.MaterialUnitList = materialUnitList;
		mixedArgument.Sender = ContentType;
		// The current scroll position is saved into the argument that ReturnContentsArgument hands
		// out.
		mixedArgument.ScrollBarValue = listContent.VerticalScrollBarNormalizedPosition;
		
		Singleton<ContentsManager>.Instance.ReturnContents();
	}
}
