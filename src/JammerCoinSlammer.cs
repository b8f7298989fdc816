/*
 * A jammer coin that cannot be spun or reversed: CheckReverse and Spin return false and the spin
 * count is 0 whatever the attacker.
 */
using UnityEngine;

public class JammerCoinSlammer : BaseCoinSlammer {

    public virtual void InitSlammer(bool isBaseCoin) {
        base.InitSlammer(1, isBaseCoin);

        coinSlammerType = CoinSlammerTypes.Jammer;
        // The gauge action type is set after the base init, so it replaces whatever the base
        // assigned.
        gaugeActionType = PointGaugeActionTypes.NormalAttack;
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


}
