/*
 * A poison-gas coin slammer that never decays by itself and only acts when another slammer's
 * explosion reaches it. ExplosionRangeAttack checks that it can react, marks it dead and starts
 * FireExplosionRangeAttack. That runs DispersalGas and then Reverse, which shows a full-screen gas
 * effect, decays every decayable slammer within twice its scale, hides it and raises
 * removeHandler. After the dispersal, ChangeDecaySlammer is started on CoinSlammerManager and
 * deadHandler is raised.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PoisonGasCoinSlammer : BaseCoinSlammer {

	public PoisonGasCoinSlammer(){
	}

	//ターン開始時にスラマー除去される event
	public override event RemoveHandler removeHandler;
	//ターン終了時に死んだスラマー残骸の event
	public override event DeadHandler deadHandler;

	public virtual void InitSlammer(bool isBaseCoin){
		// The base initialiser gets 1 as its first argument, and then the slammer type is set to
		// PoisonGas.
		base.InitSlammer(1, isBaseCoin);
		coinSlammerType = CoinSlammerTypes.PoisonGas;

	}

	//滅ごうとする毒煙はスラマー予定の為処理なし
	public override void Decay() {
	}
	//滅ごうとする毒煙はスラマー予定の為処理なし
	protected override void Update(){
	}

	#region EVENT（毒ガスの滅び（爆発の手順（拡散・滅び予約））)
	//拡散処理
	public override bool ExplosionRangeAttack(BaseCoinSlammer attackerCoinSlammer)
	{
		//伝播始める前に吹っ飛びは終わってないといけない
		if (!IsActive)
		{
			// Each guard returns false, which tells the caller that no dispersal began.
			return false;
		}
		//凍結お邪魔スラマー確認
		if (IsFrozen)
		{
			return false;
		}
		//パラサイトお邪魔スラマー確認
		if (IsParasite)
		{
			return false;
		}
		//吹っ飛び処理確認	
		if (IsMoving)
		{
			return false;
		}
		//傷着き処理確認
		if (IsDead)
		{
			return false;
		}
		//受けた情報をセット
		murdererPlayerNo = attackerCoinSlammer.MurdererPlayerNo;
		spinCount = 0;
		// isDead is set before the coroutine starts, in the same call.
		isDead = true;

		StartCoroutine(FireExplosionRangeAttack(attackerCoinSlammer));
		return true;
	}

	protected override IEnumerator FireExplosionRangeAttack(BaseCoinSlammer attackerCoinSlammer)
	{
		// The whole dispersal, including hiding and removeHandler, finishes before
		// ChangeDecaySlammer is queued.
		yield return StartCoroutine(DispersalGas());		

		//次回リロール時の新規作成対象に変更
		StartCoroutine(Singleton<CoinSlammerManager>.Instance.ChangeDecaySlammer());

		// The dead event is raised only if the slammer is still dead and something has subscribed.
		if (IsDead && deadHandler != null)
		{
			deadHandler(this);
		}
	}
	#endregion

	#region 毒ガス拡散特有処理
	public IEnumerator DispersalGas()
	{
		yield return StartCoroutine(Reverse());
	}
	/// <summary>
	/// The radius is twice the x scale: a slammer with localScale.x 1.5 affects colliders within 3
	/// units, and it skips itself and any slammer whose CanDecay is false.
	/// </summary>
	protected override IEnumerator Reverse()
	{
		//すでにゲームオフジェクトは非表示になってる処理になっているのでアクティブ状態なし
		isActive = false;
		//全画面ダメージエフェクト
		Singleton<NLParticleManager>.Instance.GeneratePoisonGasEffect(new Vector3(transform.position.x, 10, transform.position.z));

		//爆発対象の半径(スラマーの大きさの2倍)
		float r = transform.localScale.x * 2;
		//特定レンジ内のスラマー全体を取得
		var colliders = Physics.OverlapSphere(this.transform.position, r);
		//取ってきたスラマー毎に処理
		foreach (var collider in colliders)
		{
			//自分自身は対象者から除く
			if (!collider.gameObject.Equals(this.gameObject))
			{
				//スラマー取得
				BaseCoinSlammer coinSlammer = collider.GetComponent<BaseCoinSlammer>();
				//処理対象処理中やすでに滅ぼうとしているスラマー確認
				if (coinSlammer && coinSlammer.CanDecay())
				{
					//スラマーを滅ぼす
					coinSlammer.Decay();
				}
			}
		}
		//1F待機
		yield return new WaitForEndOfFrame();

		//ゲームオブジェクト消す
		HideSlammer();
		
		// The flags are cleared only after the one-frame wait and HideSlammer, just before
		// removeHandler reports the removal.
		isProcessing = false;
		isClean = true;
		if (removeHandler != null)
		{
			removeHandler(this);
		}
	}
	#endregion
}
