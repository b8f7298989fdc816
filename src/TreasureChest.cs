/*
 * A chest that destroys itself three seconds after Start. MoveStart tweens it over half a second
 * to the rare or the normal target held by BattleBridgeManager, depending on isRare.
 */
using UnityEngine;
/// <summary>宝箱挙動クラス</summary>
public class TreasureChest : MonoBehaviour {
	#region serialize
	/// <summary>レアフラグ</summary>
	[SerializeField]
	bool isRare;
	#endregion

	void Start()
	{
		// This timer starts in Start and does not wait for MoveStart, so a move that begins late
		// can be cut short.
		Invoke("Dead", 3f);
	}
	#region public method
	/// <summary>
	/// 移動開始
	/// </summary>
	public void MoveStart()
	{
		// 移動
		iTween.MoveTo(
		   		gameObject,
		   		iTween.Hash(
		      		"position",  isRare ? Singleton<BattleBridgeManager>.Instance.RareTreasureTarget.position : Singleton<BattleBridgeManager>.Instance.NormalTreasureTarget.position,
					"time", 0.5f
				)
		   	);
	}
	/// <summary>
	/// レアエフェクト再生
	/// </summary>
	public void RareEffect()
	{
		Singleton<NLParticleManager>.Instance.GenerateRareDropEffect(transform.position);
	}
	#endregion
	void Dead()
	{
		Destroy(gameObject);
	}
}
