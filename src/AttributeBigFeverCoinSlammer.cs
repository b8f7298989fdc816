/*
 * Gives the same chain tiers, gauge points and scaling as AttributeBigCoinSlammer, but on
 * BaseFeverCoinSlammer, whose InitSlammer takes no base-coin flag.
 */
using UnityEngine;

public class AttributeBigFeverCoinSlammer : BaseFeverCoinSlammer
{
    #region Variables

    protected int chainCount;

    #endregion

    #region Properties

    public int ChainCount { get { return chainCount; } }

    #endregion

    #region Methods

    public virtual void InitSlammer(CoinSlammerTypes type, int attr, int chain)
    {
        base.InitSlammer(1);
        chainCount = chain;
        coinSlammerType = type;
        attribute = attr;
        // Super is tested first, so a chain meeting both thresholds scales by 1.2 once, not 1.1 as
        // well; a chain below both keeps its scale.
        if (chainCount >= Singleton<CoinSlammerManager>.Instance.SuperBonusChainCount)
        {
            gaugePoint = 5;
            transform.localScale *= 1.2f;
            gaugeActionType = PointGaugeActionTypes.SuperBonusAttack;
        }
        else if (chainCount >= Singleton<CoinSlammerManager>.Instance.BigBonusChainCount)
        {
            gaugePoint = 4;
            transform.localScale *= 1.1f;
            gaugeActionType = PointGaugeActionTypes.BigBonusAttack;
        }
        else
        {
            gaugePoint = 3;
            gaugeActionType = PointGaugeActionTypes.BonusAttack;
        }
    }

    #endregion
}
