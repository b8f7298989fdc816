/*
 * Sets up an attribute coin slammer worth one gauge point with the normal attack action.
 */
using UnityEngine;

public class AttributeCoinSlammer : BaseCoinSlammer
{
	#region Method

	public virtual void InitSlammer(CoinSlammerTypes type, bool isBaseCoin, int attr)
	{
        base.InitSlammer(1, isBaseCoin);
        gaugePoint = 1;
		coinSlammerType = type;
		gaugeActionType = PointGaugeActionTypes.NormalAttack;
        attribute = attr;
	}

	#endregion
}
