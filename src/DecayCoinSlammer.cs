/*
 * Sets up a slammer with the decay effect type and calls Decay right after base initialization.
 */
using UnityEngine;

public class DecayCoinSlammer : BaseCoinSlammer
{
    public override event RemoveHandler removeHandler;

    public virtual void InitSlammer(bool isBaseCoin)
    {
		base.InitSlammer (EffectTypes.Decay, isBaseCoin);
        coinSlammerType = CoinSlammerTypes.Decay;
        Decay();
	}
}
