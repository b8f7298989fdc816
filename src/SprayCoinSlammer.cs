/*
 * Reverses a spray coin slammer: it plays its attribute's spray particle, then turns slammers
 * within a circle around it into the matching normal attribute type before removing itself. The
 * four spray kinds map one to one onto the four normal attribute kinds. Any other type plays no
 * effect and converts nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SprayCoinSlammer : BaseCoinSlammer
{
	public override event BaseCoinSlammer.RemoveHandler removeHandler;

	public virtual void InitSlammer(CoinSlammerTypes coinType, bool isBaseCoin)
	{
		base.InitSlammer(1, isBaseCoin);
		this.coinSlammerType = coinType;
	}

	protected override IEnumerator Reverse()
	{
		this.isActive = false;
		this.HideSlammerEffect();
		this.SprayEffect();
		// Waits one frame after the effects start, before converting.
		yield return new WaitForEndOfFrame();
		// The radius is twice the x scale, so scale 1.5 gives 3; the centre is flattened to y 0.1.
		float radius = base.transform.localScale.x * 2f;
		Vector3 Hypocenter = new Vector3(base.transform.position.x, 0.1f, base.transform.position.z);
		CoinSlammerTypes changeCoinType = this.ChangeSlammerType();
		// A non-spray type maps to Unknown and skips the conversion.
		if (changeCoinType != CoinSlammerTypes.Unknown)
		{
			yield return base.StartCoroutine(Singleton<CoinSlammerManager>.Instance.SprayChangeSlammer(Hypocenter, radius, this.layerMask, changeCoinType));
		}
		this.HideSlammer();
		this.isProcessing = false;
		this.isClean = true;
		// State flags are set before removeHandler runs, so listeners see a finished, cleared
		// slammer.
		if (this.removeHandler != null)
		{
			this.removeHandler(this);
		}
		yield break;
	}

	private void SprayEffect()
	{
		Vector3 position = new Vector3(base.transform.position.x, 10f, base.transform.position.z);
		switch (this.CoinSlammerType)
		{
		case CoinSlammerTypes.SprayGenbu:
			Singleton<NLParticleManager>.Instance.GenerateSprayGenbuEffect(position);
			break;
		case CoinSlammerTypes.SprayByakko:
			Singleton<NLParticleManager>.Instance.GenerateSprayByakkoEffect(position);
			break;
		case CoinSlammerTypes.SpraySeiryu:
			Singleton<NLParticleManager>.Instance.GenerateSpraySeiryuEffect(position);
			break;
		case CoinSlammerTypes.SpraySuzaku:
			Singleton<NLParticleManager>.Instance.GenerateSpraySuzakuEffect(position);
			break;
		}
	}

	private CoinSlammerTypes ChangeSlammerType()
	{
		CoinSlammerTypes result = CoinSlammerTypes.Unknown;
		switch (this.CoinSlammerType)
		{
		case CoinSlammerTypes.SprayGenbu:
			result = CoinSlammerTypes.AttributeNormalGenbu;
			break;
		case CoinSlammerTypes.SprayByakko:
			result = CoinSlammerTypes.AttributeNormalByakko;
			break;
		case CoinSlammerTypes.SpraySeiryu:
			result = CoinSlammerTypes.AttributeNormalSeiryu;
			break;
		case CoinSlammerTypes.SpraySuzaku:
			result = CoinSlammerTypes.AttributeNormalSuzaku;
			break;
		}
		return result;
	}
}
