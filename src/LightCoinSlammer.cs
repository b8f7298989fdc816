/*
 * A light coin. It carries the light object passed to InitSlammer, which follows the coin's x and
 * z every frame at height adjustPosY, is deactivated with the coin's effects and is destroyed with
 * the coin. The coin cannot spin or reverse. An explosion instead applies, after 0.1 s, a direct
 * force based on the attacker's position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightCoinSlammer : BaseCoinSlammer {
	public virtual void InitSlammer(GameObject light, bool isBaseCoin) {

        base.InitSlammer(1, isBaseCoin);

		slammerLight = light;

        coinSlammerType = CoinSlammerTypes.Light;
        gaugeActionType = PointGaugeActionTypes.NormalAttack;
    }

    protected override void Update() {
        base.Update();
        if (slammerLight) {
            // The y value is fixed, so the light keeps its height even when the coin moves
            // vertically.
            slammerLight.transform.position = new Vector3(transform.position.x, adjustPosY, transform.position.z);
        }
    }

    protected override void SetMoving(bool moving) {
        IsMoving = moving;
        if (moving) {
            // The coin switches to layer 18 while moving and back to layer 19 when it stops.
            gameObject.layer = 18;
            ShowSlammerStatusEffect();
        } else {
            gameObject.layer = 19;
            // When stopped, the status effect stays visible unless the battle is dark.
            if (Singleton<BattleBridgeManager>.Instance.IsDark) {
                HideSlammerStatusEffect();
            }
        }
    }
    
    public override void SlammerDestroy() {
		if (slammerLight) {
			Destroy(slammerLight);
		}
        base.SlammerDestroy();
    }

    public override void HideSlammerEffect() {
        base.HideSlammerEffect();
        if (slammerLight) {
            slammerLight.SetActive(false);
        }
    }

    public override bool ExplosionRangeAttack(BaseCoinSlammer attackerCoinSlammer) {
        // These guards make an inactive, frozen, parasitised, moving or dead coin ignore the
        // explosion.
        if (!IsActive) return false;
        if (IsFrozen) return false;
        if (IsParasite) return false;
        if (IsMoving) return false;
        if (IsDead) return false;

        StartCoroutine(FireExplosionRangeAttack(attackerCoinSlammer));

        // Returns false even when the force is queued, so the explosion coin never adds this coin
        // to its reverse list.
        return false;
    }

    protected override IEnumerator FireExplosionRangeAttack(BaseCoinSlammer attackerCoinSlammer) {
        // isProcessing is set here and is not cleared in this coroutine.
        isProcessing = true;
        yield return new WaitForSeconds(0.1f);
        DirectAttackForce(attackerCoinSlammer.transform.position);
    }

    protected override bool CheckReverse(int spin) {
        return false;
    }

    protected override int CalculationSpinCount(SlammerComponent attackerSlammer, int baseCount) {
        return 0;
    }

    public override bool Spin(SlammerComponent attackerSlammer, int count) {
        return false;
    }

	[SerializeField]
	private float adjustPosY = 3f;
	protected GameObject slammerLight;

}
