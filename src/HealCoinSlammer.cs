/*
 * A heal coin. On reversal it plays a repair effect near the ground, waits one frame, hides
 * itself, marks itself finished and raises removeHandler with itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HealCoinSlammer : BaseCoinSlammer {
    public override event RemoveHandler removeHandler;

    public virtual void InitSlammer(bool isBaseCoin) {

        base.InitSlammer(1, isBaseCoin);

        coinSlammerType = CoinSlammerTypes.Heal;
    }

    protected override IEnumerator Reverse() {
        isActive = false;
        HideSlammerEffect();
        
        Singleton<NLParticleManager>.Instance.GenerateRepairEffect(new Vector3(transform.position.x, 1, transform.position.z));
        yield return new WaitForEndOfFrame();
        HideSlammer();
        // The flags are set only after hiding, just before listeners are told the coin can be
        // removed.
        isProcessing = false;
        isClean = true;
        
        if (removeHandler != null) {
            removeHandler(this);
        }
    }
}
