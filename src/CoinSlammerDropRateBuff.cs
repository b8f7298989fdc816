using UnityEngine;

/// <summary>
/// 32Rピンの排出率を変更するバフクラス
/// </summary>
public class CoinSlammerDropRateBuff
{
	/// <summary>
	/// コイン排出変動を適応する対象のコイン種類
	/// </summary>
	protected CoinSlammerTypes coinType;
	/// <summary>
	/// 変更した後のアタリ排出率
	/// </summary>
	protected float dropRate;
	/// <summary>
	/// 効果ターン
	/// </summary>
	protected int effectiveTurn;
	/// <summary>
	/// 排出封止中か
	/// </summary>
	protected bool sealedDrop;

	/// <summary>
	/// A turn of 0 or less makes the buff ineffective from the start; a new buff is never sealed.
	/// </summary>
	public CoinSlammerDropRateBuff(CoinSlammerTypes type, float rate, int turn)
	{
		coinType = type;
		dropRate = rate;
		effectiveTurn = turn;
		sealedDrop = false;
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
	/// 変更した後のアタリ排出率
	/// </summary>
	public float DropRate
	{
		get
		{
			return dropRate;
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
	/// 排出封止の設定
	/// </summary>
	/// <param name="isSealed"></param>
	public void SealedDrop(bool isSealed)
	{
		sealedDrop = isSealed;
	}

	/// <summary>
	/// ターン経過
	/// </summary>
	public bool TurnElapsed()
	{
		//-1受取分を減算する
		effectiveTurn--;

		// The count is not clamped, so once it reaches 0 further calls keep it negative and
		// Effective stays false.
		return Effective;
	}

	/// <summary>
	/// 抽選
	/// </summary>
	/// <returns></returns>
	public bool IsDrop()
	{
		//排出封止中
		if (sealedDrop) {
			return false;
		}

		// Random.value is in 0 to 1 inclusive, so a rate of 1 always drops. Sealing overrides any
		// rate.
		return (dropRate >= UnityEngine.Random.value);
	}
}
