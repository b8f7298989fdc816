using UnityEngine;

/// <summary>
/// 32Rピンの排出に関するデバフクラス
/// </summary>
public class CoinSlammerDropRateDebuff
{
	/// <summary>
	/// コイン排出変動を適応する対象のコイン種類
	/// </summary>
	protected CoinSlammerTypes coinType;
	/// <summary>
	/// 効果ターン
	/// </summary>
	protected int effectiveTurn;

	public CoinSlammerDropRateDebuff(CoinSlammerTypes type, int turn)
	{
		coinType = type;
		effectiveTurn = turn;
	}

	/// <summary>
	/// コイン排出変動を適応する対象のコイン種類
	/// </summary>
	public CoinSlammerTypes CoinType
	{
		get
		{
			return coinType;
		}
	}

	/// <summary>
	/// 効果ターン
	/// </summary>
	public int EffectiveTurn
	{
		get
		{
			return effectiveTurn;
		}
	}

	/// <summary>
	/// 効果の有無
	/// </summary>
	public bool Effective
	{
		get
		{
			return (EffectiveTurn > 0);
		}
	}

	/// <summary>
	/// ターン経過
	/// </summary>
	public bool TurnElapsed()
	{
		//-1受取分を減算する
		effectiveTurn--;

		// This returns false on the call that takes the count from 1 to 0. For example, a turn of
		// 3 gives true, true, false. The count is not clamped below zero.
		return Effective;
	}
}
