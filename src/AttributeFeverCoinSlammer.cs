/*
 * Sets up a fever attribute coin slammer worth one gauge point with the normal attack action.
 */
using UnityEngine;

public class AttributeFeverCoinSlammer : BaseFeverCoinSlammer
{
    #region Method

    public virtual void InitSlammer(CoinSlammerTypes type, int attr)
    {
        base.InitSlammer(1);
        gaugePoint = 1;
        coinSlammerType = type;
        gaugeActionType = PointGaugeActionTypes.NormalAttack;
        attribute = attr;
    }

    #endregion
}
