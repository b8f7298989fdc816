/*
 * Sets up an HP-doping slammer whose reverse step spawns a death effect, hides it, marks it
 * inactive and clean, and notifies remove listeners.
 */
using System.Collections;
using UnityEngine;

public class DopingCoinSlammer : BaseCoinSlammer
{ 
    public override event RemoveHandler removeHandler;

	public virtual void InitSlammer(bool isBaseCoin)
    {
		base.InitSlammer (EffectTypes.DopingHp, isBaseCoin);
        coinSlammerType = CoinSlammerTypes.DopingHp;
	}

	protected override IEnumerator Reverse()
    {
		isActive = false;
		// The effect spawns one unit above the slammer.
		Singleton<NLParticleManager>.Instance.GenerateDeadEffect(new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z));
		HideSlammerEffect ();
		HideSlammer ();
        isProcessing = false;
        isClean = true;
        if (removeHandler != null)
        {
			removeHandler(this);
        }
		yield break;
    }
}
