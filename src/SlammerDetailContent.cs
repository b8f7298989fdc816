/*
 * Modal detail screen for one unit, filled according to which argument type opened it. It also
 * holds lock changes until the screen closes. Opening records the unit's lock state, and
 * LockButtonTapped flips only the in-memory flag. On deactivation a changed flag is sent to
 * DataManager and saved. ReturnButtonTapped hands back the unit's unique id when the lock changed,
 * so the list screen can refresh that icon.
 */
using UnityEngine;

public class SlammerDetailContent : NLContents
{
		[SerializeField]
		SlammerDetailController detailController;
		private UnitData unit;
		private bool isLocked = false;

		public override void ContentActive (ContentsArgument arg = null)
		{
				//「戻る」用にヘッダーを変更
				base.ContentActive (arg);

				// Clears the previous unit and lock state first. Arguments that load no unit
				// (character, friend, helper) then leave nothing for ContentDeactive to write.
				SetEmpty ();

				if (arg is SlammerDetailArgument) {
						var CallArg = arg as SlammerDetailArgument;

						//詳細データを検索する
						if (CallArg.UnitUniqueId.HasValue) { //UnitUniqueIdが有るとき
								unit = Singleton<DataManager>.Instance.GetUnitDataOfId (CallArg.UnitUniqueId.Value);
								UpdateData ();
						} else if (CallArg.UnitId.HasValue) { //UnitIdが有るとき
								UpdateCharacterData (Singleton<DataManager>.Instance.GetUnitCharacterDataOfId (CallArg.UnitId.Value));
						}
				}

				if (arg is FriendSlammerDetailArgument) {
						var friendArg = arg as FriendSlammerDetailArgument;
						//外部からデータをもらって表示する
						UpdateFriendData (friendArg.FriendData);
				}

				if (arg is FriendInfoArgument) {
						UpdateFriendInfo (arg as FriendInfoArgument);
				}

				if (arg is HelperArgument) {
						UpdateHelperData (arg as HelperArgument);
				}
		}

		public override void ContentDeactive (ContentTypes nextContent)
		{
				// The current flag is compared with the state captured in UpdateData, so toggling
				// twice writes nothing. SaveLock runs only when the lock or unlock call returns
				// true.
				if (unit != null && isLocked != unit.Locked) { //ロックを変化させていたら
						bool result = unit.Locked ? 
				                      Singleton<DataManager>.Instance.LockUnit (unit.UnitUniqueID) : 
											Singleton<DataManager>.Instance.UnlockUnit (unit.UnitUniqueID);
						if (result == true) {
								Singleton<DataManager>.Instance.SaveLock ();
						}
				}

				detailController.Deactive ();
				base.ContentDeactive (nextContent);
		}

		public void LockButtonTapped ()
		{
				Singleton<NLSoundManager>.Instance.SEButtonPlay ();
				if (unit != null) {
						//ロック状態を変更する
						//変更した場合の「ロック解除」等はDBにはまだ記録していない
						//終了時にDBに記録する
						unit.Locked = !unit.Locked;
						//ロック反映
						detailController.SetUnitLock (unit.Locked);
				}
		}

		public void ReturnButtonTapped ()
		{
				//戻る音再生
				Singleton<NLSoundManager>.Instance.SEButtonPlay ();

				//データが変化したか？変化した時あてをIDを渡して一覧表示更新を行う
				SlammerDetailArgument arg = new SlammerDetailArgument ();
				// Both ids null means no change. Only a changed lock replaces this with the unit's
				// unique id.
				arg.UnitUniqueId = null; //事前に初期化
				arg.UnitId = null;

				if (unit != null && isLocked != unit.Locked) { //ロックを変化させていたら
						arg = new SlammerDetailArgument ();
						arg.UnitUniqueId = unit.UnitUniqueID;
				}

				//戻る時にデータを渡してあげる
				Singleton<ContentsManager>.Instance.HideModalContents (arg);
				// The deferred lock write happens in this call, after the modal is hidden.
				ContentDeactive (ContentTypes.None);
		}

		void SetEmpty ()
		{
				unit = null;
				isLocked = false;
				detailController.SetEmpty ();
		}

		void UpdateData ()
		{
				if (unit != null) {
						// This is the baseline that ContentDeactive and ReturnButtonTapped compare
						// against.
						isLocked = unit.Locked;
						detailController.UpdateData (unit);
				}
		}

		void UpdateCharacterData (UnitCharacterData unitCharacter)
		{
				detailController.UpdateCharacterData (unitCharacter);
		}

		void UpdateFriendData (PlayerListNodeData friend)
		{
				detailController.UpdateFriendData (friend);
		}

		void UpdateFriendInfo (FriendInfoArgument friend)
		{
				detailController.UpdateFriendInfo (friend);
		}

		void UpdateHelperData (HelperArgument helper)
		{
				detailController.UpdateHelperData (helper);
		}

		void UpdateUnitCoreData (UnitCoreData coreData)
		{
				detailController.UpdateUnitCoreData (coreData);
		}
}
