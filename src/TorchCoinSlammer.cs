/*
 * A coin slammer of the Torch type whose flame and frozen abilities do nothing. Its Reverse
 * coroutine removes it with a flame effect. It waits one frame, then asks CoinSlammerManager to
 * handle frozen slammers within a radius around its position, hides itself and raises
 * removeHandler.
 */
using UnityEngine;
using System.Collections;

public class TorchCoinSlammer : BaseCoinSlammer {

	public override event RemoveHandler removeHandler;

	#region override method - 能力
	/// <summary>炎属性の鬼火</summary>
	public override void Flame(){}
	/// <summary>炎属性を付けた時にすでに追加された炎属性の鬼火を消して新たに生成する</summary>
	public override void RepairFlame(){}
	/// <summary>氷結属性の鬼火</summary>
	public override void Frozen(){}
	/// <summary>氷結属性を付けた時にすでに追加された氷結属性の鬼火を消して新たに生成する</summary>
	public override void RepairFrozen(){}
	#endregion


	/// <summary>
	/// 炎属性付き氷結属性付き解除コルーチン
	/// </summary>
	protected override IEnumerator Reverse()
	{
		// 炎属性で破壊処理を行う
		isActive = false;
		HideSlammerEffect();
		Singleton<NLParticleManager>.Instance.GenerateFlameBurningEffect(new Vector3(transform.position.x, 10f, transform.position.z));
		yield return new WaitForEndOfFrame();
		// The radius is twice the x scale, so a scale of 1.5 covers radius 3 around a point just
		// above the ground at y 0.1.
		float radius = transform.localScale.x * 2;
		Vector3 Hypocenter = new Vector3(transform.position.x, 0.1f, transform.position.z);

		Singleton<CoinSlammerManager>.Instance.TorchRepairFrozenSlammer(Hypocenter, radius, layerMask);

		HideSlammer();
		// These flags are set before removeHandler runs, so the handler already sees the slammer
		// as finished.
		isProcessing = false;
		isClean = true;
		// 削除
		if(this.removeHandler != null){
			this.removeHandler(this);
		}
	}

	/// <summary>
	/// Sets the type after the base call, so it is Torch whatever the base call sets.
	/// </summary>
	public virtual void InitSlammer(bool isBaseCoin)
	{
		// 親の処理
		base.InitSlammer (1, isBaseCoin);
		coinSlammerType = CoinSlammerTypes.Torch;
	}
}
