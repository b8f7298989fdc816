/*
 * An explosion coin. When it reverses it plays a range effect, waits one frame, hits every other
 * live enemy-tagged coin inside a sphere and collects the types that flipped. The player manager
 * then grants a bonus for those types and runs their reversal, and the coin hides itself and
 * raises removeHandler. Poison gas coins are hit only after all the other coins in range.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionCoinSlammer : BaseCoinSlammer {
    /// <summary>
    /// Overrides the base event; it is raised with this coin at the end of Reverse.
    /// </summary>
    public override event RemoveHandler removeHandler;

    public virtual void InitSlammer(bool isBaseCoin) {

        base.InitSlammer(1, isBaseCoin);

        coinSlammerType = CoinSlammerTypes.Explosion;
    }

    protected override IEnumerator Reverse() {
        
        // isActive is cleared before anything else, so the coin stops counting as active while the
        // explosion runs.
        isActive = false;
        HideSlammerEffect();
        Singleton<NLParticleManager>.Instance.GenerateExplosionRangeEffect(new Vector3(transform.position.x, 10, transform.position.z));

        // One frame passes between the visual effect and the actual range hit.
        yield return new WaitForEndOfFrame();

        List<CoinSlammerTypes> reverseList = RangeAttack();

        Singleton<PlayerManager>.Instance.GrantReverseBonus(MurdererPlayerNo, reverseList, transform.position);
        StartCoroutine(Singleton<PlayerManager>.Instance.ReverseSlammer(MurdererPlayerNo, reverseList));

        HideSlammer();

        isProcessing = false;
        isClean = true;
        
        if (removeHandler != null) {
            removeHandler(this);
        }
    }

    public virtual List<CoinSlammerTypes> RangeAttack() {
        // The radius is twice the x scale. For example, a scale of 1.5 gives a radius of 3.
        float radius = transform.localScale.x * 2;

        List<CoinSlammerTypes> reverseList = new List<CoinSlammerTypes>();

        // The sphere is centred near the ground at y 0.1, under the coin's x and z, and is
        // filtered by layerMask.
        Vector3 pos = new Vector3(transform.position.x, 0.1f, transform.position.z);
        Collider[] hitColliders = Physics.OverlapSphere(pos, radius, layerMask);
        
        List<BaseCoinSlammer> poisonSlammerList = new List<BaseCoinSlammer>();
        foreach (Collider hit in hitColliders){
            // Trigger colliders are ignored, so only solid coin bodies are hit.
            if (hit.isTrigger == true) {
                continue;
            }
            var go = hit.gameObject;
            if (go && go != gameObject) {
                if (go.tag == "SlammerEnemy") {
                    BaseCoinSlammer coinSlammer = go.GetComponent<BaseCoinSlammer>();
                    if (coinSlammer && !coinSlammer.IsDead) {
                        // Poison gas coins are deferred to a second pass, after every other coin
                        // has been hit.
                        if (coinSlammer.CoinSlammerType == CoinSlammerTypes.PoisonGas) {
                            poisonSlammerList.Add(coinSlammer);
                        } else { 
                            bool reverse = coinSlammer.ExplosionRangeAttack(this);
                            if (reverse) {
                                // A decaying coin that flips is not added to reverseList in this
                                // pass; the poison pass has no such check.
                                if (coinSlammer.IsDecay == false) {
                                    reverseList.Add(coinSlammer.CoinSlammerType);
                                }
                            }
                        }
                    }
                }
            }
        } // end foreach (Collider hit in hitColliders)

        foreach (BaseCoinSlammer coinSlammer in poisonSlammerList) {
            var poisonSlammer = coinSlammer as PoisonGasCoinSlammer;
            if (poisonSlammer != null) {
                if (poisonSlammer.ExplosionRangeAttack(this)) {
                    reverseList.Add(coinSlammer.CoinSlammerType);
                }
            }
        }

        return reverseList;
    }
}
