/*
 * Shows the player's units as an icon list for the current content type, with a unit count, the
 * current sort label and a sort window. Tapping or long-pressing an icon opens the unit's detail
 * screen as a modal. When that modal returns a SlammerDetailArgument carrying a unique id,
 * ContentCooperation finds the matching icon in the cached list, recomputes its disabled state and
 * marks it for redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlammerListContent : NLContents
{
		[SerializeField]
		IconListContent listContent;
		[SerializeField]
		SlammerSortWindow sortWindow;
		[SerializeField]
		Text orderText;
		List<UnitIconData>	listData = new List<UnitIconData> ();

		public override void ContentActive (ContentsArgument arg = null)
		{
				//「戻る」用にヘッダーを変更
				base.ContentActive (arg);

				//リストのデータを作り直す
				listData = Singleton<DataManager>.Instance.GetUnitIconList (contentType);

				//リストが空でユニットの数が0じゃない時には封印を行う
				bool bLock = listData.Count == 0 && Singleton<DataManager>.Instance.GetUnitCount () > 0;
				listContent.Active (listData, 
														contentType, 
														selectedIcon, 
														longPressIcon, 
														bLock);
				//表示数を更新
				listContent.SetCountText (Singleton<DataManager>.Instance.GetUnitCount(), 
				                         Singleton<DataManager>.Instance.MaxUnitCount);

				//ソートの路線を表記
				orderText.text = Utility.GetSortString (Singleton<DataManager>.Instance.SortType);
		}

		public override void ContentDeactive (ContentTypes nextContent)
		{
				listContent.Deactive ();
				base.ContentDeactive (nextContent);
		}

		/// <summary>
		/// 詳細画面で変更されていたらアイコンへその反映を行う
		/// </summary>
		/// <param name="arg">Argument.</param>
		public override void ContentCooperation (ContentsArgument arg = null)
		{
				base.ContentCooperation (arg);

				//アップデート用にあれば...
				if (arg is SlammerDetailArgument) { 
						var param = arg as SlammerDetailArgument;
						//詳細データを検索する
						if (param.UnitUniqueId.HasValue) { //UnitUniqueIdが有るとき
								// Only the matching icon is updated. An id not in the list is
								// ignored.
								var iconData = listData.Find (x => x.Unit.UnitUniqueID == param.UnitUniqueId.Value);
								if (iconData != null) {
										iconData.Disable = iconData.SetIconDisable (contentType);
										iconData.IsUpdate = true; //情報の更新あり
								}
						}
				}
		}

		protected virtual void selectedIcon (long uniqueId)
		{
				//ボタン音再生
				Singleton<NLSoundManager>.Instance.SEButtonPlay ();
				//詳細コンテンツを呼び出す
				ShowDetail (uniqueId);
				
		}

		protected virtual void longPressIcon (long uniqueId)
		{
				//タップ音再生
				Singleton<NLSoundManager>.Instance.SEButtonPlay ();
				//詳細コンテンツを呼び出す
				ShowDetail (uniqueId);

		}

		/// <summary>
		/// Tap and long press both end here and open the same detail screen.
		/// </summary>
		protected void ShowDetail (long uniqueId)
		{
				//詳細をModalで開く　
				SlammerDetailArgument detailArg = new SlammerDetailArgument ();
				detailArg.UnitUniqueId = uniqueId;
				detailArg.UnitId = null;

				//変更があったら、呼び出す
				detailArg.Sender = ContentType;
				Singleton<ContentsManager>.Instance.ShowModalContents (ContentTypes.SlammerDetail, detailArg);
		}

		protected void CloseSortWindow (bool isChange)
		{
				//ソートが指定しなおしたとき
				if (isChange) {
						//再度ソートを行う
						Singleton<ContentsManager>.Instance.ShowContents (contentType, null, true);
				}
		}

		public void OrderButtonTapped ()
		{
				//タップ音再生
				Singleton<NLSoundManager>.Instance.SEButtonPlay ();
				sortWindow.ShowWindow (CloseSortWindow);
		}
}
