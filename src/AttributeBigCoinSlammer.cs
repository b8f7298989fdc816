/*
 * Sets up a bonus coin slammer whose gauge points, size and gauge action grow with its chain
 * count, using the two chain thresholds from CoinSlammerManager.
 */
using UnityEngine;

public class AttributeBigCoinSlammer : BaseCoinSlammer
{
    #region Variables

    protected int chainCount;

    #endregion

    #region Properties

    public int ChainCount { get { return chainCount; } }

    #endregion

    #region Methods

    public virtual void InitSlammer(CoinSlammerTypes type, bool isBaseCoin, int attr, int chain)
    {
        base.InitSlammer(1, isBaseCoin);
        chainCount = chain;
        coinSlammerType = type;
        attribute = attr;
        // Testing the super threshold first gives a chain meeting both the super tier; with
        // thresholds 5 and 10, chain 7 gives 4 points and scale times 1.1.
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
