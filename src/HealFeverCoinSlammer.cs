/*
 * A fever-time heal coin. On reversal it plays a repair effect, waits a frame and hides. It then
 * lets CoinSlammerManager process the reversal and waits the number of seconds that call returns
 * before marking itself finished; it raises no remove event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HealFeverCoinSlammer : BaseFeverCoinSlammer {
    public virtual void InitSlammer() {
        base.InitSlammer(1);
        coinSlammerType = CoinSlammerTypes.Heal;
    }

    protected override IEnumerator Reverse() {

        isActive = false;

        Singleton<NLParticleManager>.Instance.GenerateRepairEffect(new Vector3(transform.position.x, 1, transform.position.z));
        yield return new WaitForEndOfFrame();
        HideSlammer();

        float waitTime = Singleton<CoinSlammerManager>.Instance.ReverseFeverCoinSlammer(this);
        // A zero or negative wait skips the delay, so the flags clear in the same step.
        if (waitTime > 0f) {
            yield return new WaitForSeconds(waitTime);
        }

        isProcessing = false;
        isClean = true;
    }

}
